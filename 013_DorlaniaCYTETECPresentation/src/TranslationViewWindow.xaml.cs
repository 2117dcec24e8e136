/*
 * A window that shows translation text as an image of vertical, right-to-left text. SetTranslation
 * first measures the text with GDI+ on an oversized scratch bitmap. It then draws the text into a
 * bitmap of exactly the measured size, turns the GDI bitmap handle into a WPF ImageSource, and
 * scrolls to the right end, where vertical text starts. Before the call, the window must be
 * loaded, have an Owner, and hold a double column width in Tag. The mouse wheel scrolls the
 * content sideways.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Interop;

using Drawing = System.Drawing;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// TranslationViewWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class TranslationViewWindow : Window
    {
        public TranslationViewWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Frees the HBITMAP handles made by GetHbitmap, which the garbage collector does not
        /// release.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public void SetTranslation(string translationString, bool isBlackMode, string title)
        {
            // Before the window has loaded, the call returns without doing anything, including
            // setting the title.
            if (!this.IsLoaded) return;

            // Only black mode changes the background. A later call in normal mode does not restore
            // the original color.
            if (isBlackMode)
            {
                this.Background = Brushes.Black;
            }
            this.Title = title;

            // Tag is unboxed as a double. A null or any other type in Tag throws.
            double yokoWidth = (double)this.Tag;
            // Caps the window at 90% of the owner's width. Without an Owner, this line throws.
            this.MaxWidth = this.Owner.ActualWidth * 0.9;

            //描画、当たり判定用の文章は、内部テキストは\r非対応だが、
            //[BR]が改行になる為、削除
            string viewText = translationString.Replace("event:", "");
            // The column length is 85% of the width, and the font size in pixels is one eighteenth
            // of that. For example, a width of 400 gives a charHeight of 340 and a font size of
            // about 18.9 px.
            double charHeight = yokoWidth * 0.85;
            double FONT_LINE_HEIGHT_PIXEL_SIZE = charHeight / 18;

            //読みやすさの為の文章の長さ調整。
            using (Drawing.Font font = new Drawing.Font("Meiryo", (float)FONT_LINE_HEIGHT_PIXEL_SIZE, Drawing.GraphicsUnit.Pixel))
            {

                Drawing.RectangleF rect = Drawing.RectangleF.Empty;
                using (Drawing.StringFormat stringFormat = new Drawing.StringFormat())
                {
                    //表示する際は改行
                    viewText = viewText.Replace("[BR]", Environment.NewLine);

                    // The extra line break plus a full-width space adds one more column after the
                    // text, and that column is included in the measured bounds.
                    viewText = viewText + Environment.NewLine + "　";
                    //何文字できるのか判定。
                    //非常に大きな数値を入れて配置可能な文字数を取得
                    int TRANSLATION_VIEW_POSITION_MAX_VALUE = 10000;
                    // The box is 10000 px across for stacking columns and charHeight tall for each
                    // column, so long text wraps into columns instead of being clipped.
                    Drawing.RectangleF noseiRectangleF = new Drawing.RectangleF(
                        0, 0, TRANSLATION_VIEW_POSITION_MAX_VALUE, (int)charHeight);
                    stringFormat.FormatFlags = Drawing.StringFormatFlags.DirectionRightToLeft |
                        Drawing.StringFormatFlags.DirectionVertical |
                        //文字カウント誤差対応
                        Drawing.StringFormatFlags.MeasureTrailingSpaces;
                    // A single range over the whole string makes the first returned region the
                    // bounds of all the text.
                    stringFormat.SetMeasurableCharacterRanges(
                    new Drawing.CharacterRange[] { new Drawing.CharacterRange(0, viewText.Length) });

                    using (Drawing.Bitmap bitmap = new Drawing.Bitmap(TRANSLATION_VIEW_POSITION_MAX_VALUE, (int)charHeight))
                    {
                        using (Drawing.Graphics graphics = Drawing.Graphics.FromImage(bitmap))
                        {
                            // The scratch bitmap exists only to provide a Graphics object for
                            // measuring, and it is disposed right after.
                            Drawing.Region[] aCharRange = graphics.MeasureCharacterRanges(viewText, font, noseiRectangleF, stringFormat);
                            rect = aCharRange[0].GetBounds(graphics);
                        }
                    }

                    // Pads the height by half the font size. For example, an 18.9 px font adds
                    // about 9.4 px.
                    rect.Height += ((float)FONT_LINE_HEIGHT_PIXEL_SIZE) / 2;

                    Drawing.Brush fontCommentBrush = isBlackMode ? Drawing.Brushes.White : Drawing.Brushes.Black;
                    Drawing.Brush conmmentBackBrush = isBlackMode ? Drawing.Brushes.Black : Drawing.Brushes.White;
                    // The bounds are truncated to whole pixels, and the drawing bitmap uses the
                    // same size, so the fill covers the whole image.
                    Drawing.RectangleF blackRectF = new Drawing.RectangleF(0, 0, (int)rect.Width, (int)rect.Height);

                    using (Drawing.Bitmap bitmap = new Drawing.Bitmap((int)rect.Width, (int)rect.Height))
                    {
                        using (Drawing.Graphics graphics = Drawing.Graphics.FromImage(bitmap))
                        {
                            graphics.FillRectangle(conmmentBackBrush, blackRectF);
                            // Uses the same StringFormat as the measurement, so the drawn layout
                            // matches the measured bounds.
                            graphics.DrawString(viewText, font, fontCommentBrush, blackRectF, stringFormat);
                        }

                        //ハンドルを渡して
                        var hbmp = bitmap.GetHbitmap();

                        ImageSource source;
                        // The finally block frees the handle even when the conversion throws.
                        try
                        {
                            source = Imaging.CreateBitmapSourceFromHBitmap(hbmp, IntPtr.Zero, Int32Rect.Empty,
                                                          BitmapSizeOptions.FromEmptyOptions());
                        }
                        finally
                        {
                            DeleteObject(hbmp);
                        }

                        //WPFの表示領域に設定
                        this.imageText.Source = source;
                        this.imageText.Width = rect.Width;
                        this.imageText.Height = rect.Height;

                        // Vertical right-to-left text begins at the right edge, so the view starts
                        // there.
                        this.scrollContent.ScrollToRightEnd();

                    }
                }
            }
        }

        private void scrollContent_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Wheel up moves right, toward the start of the text. Wheel down, or a zero delta,
            // moves left.
            if (e.Delta > 0)
            {
                this.scrollContent.LineRight();
            }
            else
            {
                this.scrollContent.LineLeft();
            }
        }
    }
}
