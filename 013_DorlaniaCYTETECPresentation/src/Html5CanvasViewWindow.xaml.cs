/*
 * Runs a see-through overlay window that lays ink (pen, marker, eraser) on an InkCanvas and
 * rectangular blinds on a separate canvas over an HTML5 content window. SetModeNow picks the
 * InkCanvas editing mode and which of the two layers gets a hit-testable background, and the style
 * and cursor setters only change how input looks. Strokes are loaded from and saved to a file for
 * each content and subfolder, and the subfolder recorded by ReadWritings is reused by
 * SaveNowWritings. While blinds are created with a settings window open, a helper transparent
 * window is kept in transparentWindow, and the public mouse handlers accept any sender.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Html5ModeList = Dorlania.CYTETEC.Common.Html5.ConstMembers.Html5ModeList;
using JSCursor = Dorlania.CYTETEC.Presentation.Common.JS.ConstMembers.Cursor;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// Html5CanvasViewWindow.xaml の相互作用ロジック
    /// HTML5コンテンツの上に重ねる書き込み用の透明ウィンドウ（ペン・マーカー・消しゴム・ブラインド）
    /// </summary>
    public partial class Html5CanvasViewWindow : Window
    {
        /// <summary>
        /// 入力を受け取るための、ほぼ透明な背景
        /// </summary>
        private static readonly Brush captureBrush = new SolidColorBrush(Color.FromArgb(1, 255, 255, 255));

        /// <summary>
        /// 書き込みの下のHTML5コンテンツ表示ウィンドウ
        /// </summary>
        public Html5ContentViewWindow ContentViewWindow { get; private set; }

        /// <summary>
        /// 現在のモード
        /// </summary>
        private string nowMode = Html5ModeList.NoMode;

        /// <summary>
        /// 現在の線種（LineMode/FreeMode/FreeLineMode）
        /// </summary>
        private string nowLineStyle = Html5ModeList.FreeMode;

        /// <summary>
        /// Pen settings start black and 5 wide. The constructor makes this the InkCanvas default,
        /// PenMode does so again, and SetPenStyle changes this same object in place.
        /// </summary>
        private DrawingAttributes penAttributes = new DrawingAttributes() { Color = Colors.Black, Width = 5, Height = 5, FitToCurve = true };
        /// <summary>
        /// The marker is a highlighter whose color keeps the alpha given here. When a new marker
        /// color arrives, setStyle reapplies that alpha, so only the RGB part changes.
        /// </summary>
        private DrawingAttributes markerAttributes = new DrawingAttributes() { Color = Color.FromArgb(0x4D, 0xFF, 0xFF, 0x00), Width = 16, Height = 16, IsHighlighter = true };
        /// <summary>
        /// Fill for blinds created from now on. SetBlindStyle swaps the brush, so rectangles
        /// already on canvasBlind keep their old fill.
        /// </summary>
        private Brush blindBrush = Brushes.Black;

        /// <summary>
        /// 作成中のブラインド
        /// </summary>
        private Rectangle drawingBlind;
        /// <summary>
        /// Anchor of the blind being dragged, in canvasBlind coordinates. Every later mouse
        /// position is measured against it.
        /// </summary>
        private Point blindStartPoint;

        /// <summary>
        /// マウスを画面全体で捕まえる透明ウィンドウ
        /// </summary>
        private Html5TransparentWindow transparentWindow;

        /// <summary>
        /// 最後に読み込んだ書き込みのサブフォルダ名
        /// </summary>
        private string nowSubFolderName;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Html5CanvasViewWindow(Html5ContentViewWindow contentViewWindow)
        {
            InitializeComponent();

            this.ContentViewWindow = contentViewWindow;
            this.inkCanvas.DefaultDrawingAttributes = this.penAttributes;
        }

        #region モード

        /// <summary>
        /// 書き込みモードを設定します
        /// </summary>
        /// <param name="mode">モード（PenMode/MarkerMode/EraserMode/BlindMode/EraserBrindMode/NoMode）</param>
        /// <param name="style">線種</param>
        public void SetModeNow(string mode, string style = null)
        {
            this.nowMode = mode;
            // An empty style keeps the last line style, so a mode change on its own does not turn
            // straight-line drawing off.
            if (!string.IsNullOrEmpty(style))
            {
                this.nowLineStyle = style;
            }

            // Both backgrounds are cleared first, so after the switch at most one layer carries
            // the nearly transparent capture brush. A null background is not hit-testable in WPF.
            this.inkCanvas.Background = null;
            this.canvasBlind.Background = null;
            switch (mode)
            {
                case Html5ModeList.PenMode:
                    this.inkCanvas.DefaultDrawingAttributes = this.penAttributes;
                    this.inkCanvas.EditingMode = InkCanvasEditingMode.Ink;
                    this.inkCanvas.Background = captureBrush;
                    break;
                case Html5ModeList.MarkerMode:
                    this.inkCanvas.DefaultDrawingAttributes = this.markerAttributes;
                    this.inkCanvas.EditingMode = InkCanvasEditingMode.Ink;
                    this.inkCanvas.Background = captureBrush;
                    break;
                // The eraser keeps whichever DefaultDrawingAttributes was set last and uses the
                // shape from SetEraserStyle.
                case Html5ModeList.EraserMode:
                    this.inkCanvas.EditingMode = InkCanvasEditingMode.EraseByPoint;
                    this.inkCanvas.Background = captureBrush;
                    break;
                // Both blind modes turn ink editing off and make canvasBlind the input layer. The
                // left-button handler uses nowMode to tell creating a blind from removing one.
                case Html5ModeList.BlindMode:
                case Html5ModeList.EraserBlindMode:
                    this.inkCanvas.EditingMode = InkCanvasEditingMode.None;
                    this.canvasBlind.Background = captureBrush;
                    break;
                // Any unlisted mode string is stored as NoMode, so nowMode only ever holds one of
                // the listed values.
                default:
                    this.nowMode = Html5ModeList.NoMode;
                    this.inkCanvas.EditingMode = InkCanvasEditingMode.None;
                    this.Cursor = null;
                    break;
            }

            // The helper window is kept only in BlindMode, and leaving that mode closes it. The
            // field itself is reset in TransparentWindow_Close.
            if (this.nowMode == Html5ModeList.BlindMode)
            {
                this.openTransparentWindow();
            }
            else if (this.transparentWindow != null)
            {
                this.transparentWindow.Close();
            }
        }

        /// <summary>
        /// ペンの線種・色・太さを設定します（null、-1は変更しない）
        /// </summary>
        public void SetPenStyle(string style, string color, int weight)
        {
            this.setStyle(this.penAttributes, true, style, color, weight);
        }

        /// <summary>
        /// マーカーの線種・色・太さを設定します（null、-1は変更しない）
        /// </summary>
        public void SetMarkerStyle(string style, string color, int weight)
        {
            this.setStyle(this.markerAttributes, false, style, color, weight);
        }

        /// <summary>
        /// Serves both pen and marker. isPen decides whether the parsed color is used as is or
        /// given the marker alpha, and it is also passed to the weight conversion. The style
        /// updates the single nowLineStyle, so setting a marker style also changes how pen strokes
        /// are straightened.
        /// </summary>
        private void setStyle(DrawingAttributes attributes, bool isPen, string style, string color, int weight)
        {
            if (!string.IsNullOrEmpty(style))
            {
                this.nowLineStyle = style;
            }
            if (!string.IsNullOrEmpty(color))
            {
                // Colors arrive as 0xRRGGBB and are rewritten for ColorConverter, so 0x336699
                // becomes #336699. A string the converter cannot parse throws before any attribute
                // changes.
                var rgb = (Color)ColorConverter.ConvertFromString(color.Replace("0x", "#"));
                attributes.Color = isPen ? rgb : Color.FromArgb(0x4D, rgb.R, rgb.G, rgb.B);
            }
            // A negative weight leaves the size as it is. Width and height get the same value, so
            // the tip stays symmetric.
            if (weight >= 0)
            {
                double width = double.Parse(Common.JS.GlobalMethod.ConvertWeightForJS(weight, isPen));
                attributes.Width = width;
                attributes.Height = width;
            }
        }

        /// <summary>
        /// 消しゴムの形を設定します
        /// </summary>
        public void SetEraserStyle()
        {
            this.inkCanvas.EraserShape = new EllipseStylusShape(20, 20);
        }

        /// <summary>
        /// ブラインドの色を設定します
        /// </summary>
        /// <param name="color">色（0xRRGGBB）</param>
        public void SetBlindStyle(string color)
        {
            if (!string.IsNullOrEmpty(color))
            {
                this.blindBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color.Replace("0x", "#")));
            }
        }

        /// <summary>
        /// モードに合わせたカーソルを設定します
        /// </summary>
        public void SetCursor(string mode, string style = null)
        {
            string cursorName = null;
            switch (mode)
            {
                case Html5ModeList.PenMode:
                    cursorName = JSCursor.Pen;
                    break;
                case Html5ModeList.MarkerMode:
                    cursorName = JSCursor.Marker;
                    break;
                case Html5ModeList.EraserMode:
                    cursorName = JSCursor.Eraser;
                    break;
                case Html5ModeList.EraserBlindMode:
                    cursorName = JSCursor.BlindEraser;
                    break;
            }

            // BlindMode gets the system cross. NoMode and other unlisted modes get a null cursor,
            // which also turns UseCustomCursor off.
            Cursor cursor = mode == Html5ModeList.BlindMode ? Cursors.Cross : null;
            if (cursorName != null)
            {
                // A listed mode loads its file from the shared cursor folder and falls back to the
                // system pen cursor when the file is missing.
                string cursorPath = System.IO.Path.Combine(Common.JS.GlobalMethod.GetCursorPath(), cursorName);
                cursor = File.Exists(cursorPath) ? new Cursor(cursorPath) : Cursors.Pen;
            }
            this.inkCanvas.UseCustomCursor = cursor != null;
            this.inkCanvas.Cursor = cursor;
            this.Cursor = cursor;
        }

        #endregion

        #region 書き込み

        /// <summary>
        /// 直線の線種では、引いた線を始点と終点を結ぶ直線に置き換えます（LineModeは水平・垂直）
        /// </summary>
        private void inkCanvas_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
            // Only the two straight-line styles change a stroke. In any other style the stroke
            // stays as drawn.
            if (this.nowLineStyle != Html5ModeList.LineMode && this.nowLineStyle != Html5ModeList.FreeLineMode)
            {
                return;
            }

            StylusPointCollection points = e.Stroke.StylusPoints;
            StylusPoint start = points[0];
            StylusPoint end = points[points.Count - 1];
            // LineMode snaps the line to the longer axis. From (10,10) to (50,20), |dx| 40 is at
            // least |dy| 10, so the end becomes (50,10). Ties also go horizontal.
            if (this.nowLineStyle == Html5ModeList.LineMode)
            {
                if (Math.Abs(end.X - start.X) >= Math.Abs(end.Y - start.Y))
                {
                    end.Y = start.Y;
                }
                else
                {
                    end.X = start.X;
                }
            }

            // The straight stroke is built from only the first and last points and copies the
            // collected stroke's attributes. Removing the original leaves one stroke for the
            // gesture.
            var line = new Stroke(new StylusPointCollection(new[] { start, end }), e.Stroke.DrawingAttributes.Clone());
            this.inkCanvas.Strokes.Remove(e.Stroke);
            this.inkCanvas.Strokes.Add(line);
        }

        /// <summary>
        /// 書き込みを保存します
        /// </summary>
        /// <param name="subFolderName">書き込みのサブフォルダ名</param>
        public void SaveWritings(string subFolderName)
        {
            string path = this.getWritingDataPath(subFolderName);
            if (path == null || this.ContentViewWindow.IsReadOnly)
            {
                return;
            }

            // Missing folders are created and FileMode.Create replaces any earlier file. Only ink
            // strokes are written; blinds are not.
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            using (var stream = new FileStream(path, FileMode.Create))
            {
                this.inkCanvas.Strokes.Save(stream);
            }
        }

        /// <summary>
        /// 書き込みを読み込みます
        /// </summary>
        /// <param name="subFolderName">書き込みのサブフォルダ名</param>
        public void ReadWritings(string subFolderName)
        {
            // The subfolder is remembered even when no file exists, so SaveNowWritings writes here
            // later. Clearing first means a missing file leaves an empty canvas.
            this.nowSubFolderName = subFolderName;
            this.inkCanvas.Strokes.Clear();

            string path = this.getWritingDataPath(subFolderName);
            if (path != null && File.Exists(path))
            {
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    this.inkCanvas.Strokes = new StrokeCollection(stream);
                }
            }
        }

        /// <summary>
        /// 表示中の書き込みを最後に読み込んだサブフォルダへ保存します
        /// </summary>
        public void SaveNowWritings()
        {
            if (this.nowSubFolderName != null)
            {
                this.SaveWritings(this.nowSubFolderName);
            }
        }

        /// <summary>
        /// 書き込みの保存先（保存フォルダ\コンテンツのフォルダ名\サブフォルダ\writing.isf）
        /// HTML5コンテンツはどれも viewer.xhtml なので、ContentsScene と同じくフォルダ名で分ける
        /// </summary>
        private string getWritingDataPath(string subFolderName)
        {
            string saveDirectory = this.ContentViewWindow.bookSettingData.SaveContentsObjectDirectoryPath;
            if (string.IsNullOrEmpty(saveDirectory))
            {
                return null;
            }
            return System.IO.Path.Combine(saveDirectory,
                System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(this.ContentViewWindow.Html5FilePath)),
                subFolderName ?? string.Empty,
                Html5ModeList.WritingDataFileName);
        }

        /// <summary>
        /// 書き込みとブラインドをすべて消去します
        /// </summary>
        public void EraseAllObject()
        {
            this.inkCanvas.Strokes.Clear();
            this.EraseAllBlinds();
        }

        #endregion

        #region ブラインド

        /// <summary>
        /// ブラインドをすべて消去します
        /// </summary>
        public void EraseAllBlinds()
        {
            this.canvasBlind.Children.Clear();
        }

        /// <summary>
        /// 隠したブラインドをすべて再表示します
        /// </summary>
        public void ShowAllBlind()
        {
            // Only blinds hidden by a click come back. Blinds removed in EraserBlindMode are gone.
            foreach (UIElement blind in this.canvasBlind.Children)
            {
                blind.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// ブラインド作成モードでは作成を開始し、ブラインド消去モードではクリックしたブラインドを消去、
        /// それ以外ではクリックしたブラインドを隠します
        /// </summary>
        private void canvasBlind_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The target comes from OriginalSource, so only a click that lands on a blind
            // rectangle can hide or remove one.
            var blind = e.OriginalSource as Rectangle;
            // In BlindMode a press always starts a new zero-sized rectangle, even over an existing
            // blind. The rectangle grows in InkCanvasOnHtml_MouseMove.
            if (this.nowMode == Html5ModeList.BlindMode)
            {
                this.blindStartPoint = e.GetPosition(this.canvasBlind);
                this.drawingBlind = new Rectangle() { Fill = this.blindBrush, Width = 0, Height = 0 };
                Canvas.SetLeft(this.drawingBlind, this.blindStartPoint.X);
                Canvas.SetTop(this.drawingBlind, this.blindStartPoint.Y);
                this.canvasBlind.Children.Add(this.drawingBlind);
                // If the helper window is open, it is asked to take the mouse with this window's
                // cursor. Otherwise canvasBlind captures the mouse, so the drag keeps going
                // outside its bounds.
                if (this.transparentWindow != null)
                {
                    this.transparentWindow.CanMouseCapture(true, this.Cursor);
                }
                else
                {
                    this.canvasBlind.CaptureMouse();
                }
            }
            else if (blind != null && blind.Parent == this.canvasBlind)
            {
                if (this.nowMode == Html5ModeList.EraserBlindMode)
                {
                    this.canvasBlind.Children.Remove(blind);
                }
                else
                {
                    blind.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// マウス移動（このウィンドウと透明ウィンドウから）：作成中のブラインドを広げる
        /// </summary>
        public void InkCanvasOnHtml_MouseMove(object sender, MouseEventArgs e)
        {
            // Min and Abs let the drag run in any direction. Start (100,100) and mouse (40,160)
            // give left 40, top 100, width 60 and height 60.
            if (this.drawingBlind != null)
            {
                Point point = e.GetPosition(this.canvasBlind);
                Canvas.SetLeft(this.drawingBlind, Math.Min(point.X, this.blindStartPoint.X));
                Canvas.SetTop(this.drawingBlind, Math.Min(point.Y, this.blindStartPoint.Y));
                this.drawingBlind.Width = Math.Abs(point.X - this.blindStartPoint.X);
                this.drawingBlind.Height = Math.Abs(point.Y - this.blindStartPoint.Y);
            }
        }

        /// <summary>
        /// マウスアップ（このウィンドウと透明ウィンドウから）：ブラインドの作成を終える
        /// </summary>
        public void InkCanvasOnHtml_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this.drawingBlind != null)
            {
                // The final position is applied first, so the size check sees where the button was
                // released.
                this.InkCanvasOnHtml_MouseMove(sender, e);
                // A rectangle under 1 in either dimension, as from a plain click, is dropped
                // rather than kept.
                if (this.drawingBlind.Width < 1 || this.drawingBlind.Height < 1)
                {
                    this.canvasBlind.Children.Remove(this.drawingBlind);
                }
                // Clearing drawingBlind ends the drag, so later moves and releases do nothing
                // until the next press.
                this.drawingBlind = null;
                this.canvasBlind.ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// ブラインド作成中に画面全体でマウスを捕まえる透明ウィンドウを開きます（設定ウィンドウが開いている時）
        /// </summary>
        private void openTransparentWindow()
        {
            if (this.transparentWindow != null)
            {
                return;
            }
            // The helper opens only when a SettingWindow is among this window's owned windows,
            // placed at this window's screen origin. Otherwise the field stays null and
            // canvasBlind capture is used instead.
            foreach (Window window in this.OwnedWindows)
            {
                var settingWindow = window as SettingWindow;
                if (settingWindow != null)
                {
                    this.transparentWindow = new Html5TransparentWindow(settingWindow, this, this.PointToScreen(new Point(0, 0)));
                    this.transparentWindow.Show();
                    return;
                }
            }
        }

        /// <summary>
        /// 透明ウィンドウが閉じられた
        /// </summary>
        public void TransparentWindow_Close(object sender, EventArgs e)
        {
            // Only the current helper clears the field, so a close from an older instance leaves a
            // newer one in place.
            if (sender == this.transparentWindow)
            {
                this.transparentWindow = null;
            }
        }

        #endregion

        private void Window_Closed(object sender, EventArgs e)
        {
            if (this.transparentWindow != null)
            {
                this.transparentWindow.Close();
            }
        }
    }
}
