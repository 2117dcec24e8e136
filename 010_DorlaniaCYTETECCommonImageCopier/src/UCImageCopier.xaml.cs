/*
 * Shows either a color image or its grayscale companion and copies the shown image to the
 * clipboard. SetColorImage must be called first: it stores both paths and, only when both files
 * exist, sets fileCheck. That flag gates both handlers, so until then neither does anything.
 * Checking a radio button loads the matching file into imageFile, and the copy button puts
 * whatever bitmap imageFile shows onto the clipboard.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Dorlania.CYTETEC.Common.ImageCopier
{
    /// <summary>
    /// UCImageCopier.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UCImageCopier : UserControl
    {
        private string colorImagePath = null;
        private string grayscaleImagePath = null;
        /// <summary>
        /// Nothing here resets this to false, so after one successful SetColorImage a later call
        /// with missing files still returns true.
        /// </summary>
        private Boolean fileCheck = false;


        public UCImageCopier()
        {
            InitializeComponent();
        }

        public Boolean SetColorImage(string colorImagePath)
        {
            this.colorImagePath = colorImagePath;

            if(File.Exists(colorImagePath))
            {
                string dir = Path.GetDirectoryName(colorImagePath);
                string filenameWithoutExt = Path.GetFileNameWithoutExtension(colorImagePath);
                string ext = Path.GetExtension(colorImagePath);
                // The companion sits in the same folder with "_gs" before the extension, e.g.
                // C:\img\a.png gives C:\img\a_gs.png.
                string grayscale_filenameWithoutExt = filenameWithoutExt + "_gs";
                this.grayscaleImagePath = Path.Combine(dir, grayscale_filenameWithoutExt + ext);

                if (File.Exists(this.grayscaleImagePath))
                {
                    this.fileCheck = true;
                    buttonColor.IsChecked = true;

                    buttonCopy.IsEnabled = true;
                    buttonCopy.Opacity = 1.0;
                }

            }

            return this.fileCheck;
        }


        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (fileCheck)
            {
                string path = "";

                // Any radio button not named buttonColor selects the grayscale path.
                if (e.OriginalSource is RadioButton && ((RadioButton)e.OriginalSource).Name != null)
                {
                    if (((RadioButton)e.OriginalSource).Name == "buttonColor")
                    {
                        path = this.colorImagePath;
                    }
                    else
                    {
                        path = this.grayscaleImagePath;
                    }

                    // Any exception while opening, decoding or rendering is swallowed, leaving
                    // imageFile's previous source unchanged.
                    try
                    {
                        BitmapImage bitmapImage = new BitmapImage();
                        using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                        {
                            bitmapImage.BeginInit();
                            bitmapImage.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
                            // OnLoad decodes the whole image during EndInit, so the stream can be
                            // closed by the using block right after.
                            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                            bitmapImage.StreamSource = stream;
                            bitmapImage.EndInit();
                        }

                        // Redraws the decoded image into a new bitmap of the same pixel size and
                        // DPI. Width and Height are in device-independent units derived from that
                        // DPI, so the drawn rectangle fills the target exactly.
                        RenderTargetBitmap renderBitmap = new RenderTargetBitmap(bitmapImage.PixelWidth, bitmapImage.PixelHeight, bitmapImage.DpiX, bitmapImage.DpiY, PixelFormats.Default);
                        DrawingVisual drawingVisual = new DrawingVisual();
                        using (DrawingContext drawingContext = drawingVisual.RenderOpen())
                        {
                            drawingContext.DrawImage(bitmapImage, new Rect(0, 0, renderBitmap.Width, renderBitmap.Height));
                        }
                        // 해당 코드를 Render 메서드를 통해서 렌더타겟 비트맵에 그리기
                        renderBitmap.Render(drawingVisual);
                        imageFile.Source = renderBitmap;

                    } catch {
                    }


                }
            } //if (fileCheck)
        }

        private void buttonCopy_Click(object sender, RoutedEventArgs e)
        {
            if (fileCheck)
            {
                // 표시된 이미지를 복사함
                BitmapSource source = imageFile.Source as BitmapSource;
                // Source is null or not a BitmapSource when nothing has been loaded, and then
                // nothing is copied.
                if (source != null)
                {
                    Clipboard.SetImage(source);
                }

            } //if (fileCheck)
        }



    }
}
