/*
 * Covers the monitor under a given point with an overlay window that the settings window owns and
 * the taskbar does not list, and forwards the overlay's mouse moves and releases to an
 * Html5CanvasViewWindow. The monitor rectangle is computed once in the constructor and is applied
 * to position and size in Window_Loaded. CanMouseCapture switches the overlay between a
 * translucent brush, used while input is captured, and a transparent one. A mouse-down over the
 * settings window drops the background back to transparent, and a mouse-up always ends capture.
 * Closing the window notifies the canvas window through TransparentWindow_Close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// Html5TransparentWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class Html5TransparentWindow : Window
    {
        /// <summary>
        /// 設定ウィンドウ
        /// </summary>
        private SettingWindow ownerSettingWindow;

        /// <summary>
        /// Html５描画ウィンドウ
        /// </summary>
        private Html5CanvasViewWindow ownerCanvasViewWindow;

        /// <summary>
        /// ディスプレイサイズ
        /// </summary>
        private Rect moniterSize;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Html5TransparentWindow(SettingWindow s, Html5CanvasViewWindow cw, Point pt)
        {
            InitializeComponent();
            this.ShowInTaskbar = false;
            this.Owner = s;
            ownerSettingWindow = s;
            ownerCanvasViewWindow = cw;
            // The canvas window's handlers are attached directly here, so that window receives
            // this window's close, release and move events.
            this.Closed += cw.TransparentWindow_Close;
            this.MouseUp += this.ownerCanvasViewWindow.InkCanvasOnHtml_MouseUp;
            this.MouseMove += this.ownerCanvasViewWindow.InkCanvasOnHtml_MouseMove;
            this.moniterSize = GetMoniterSize(pt);
            // The window starts in the non-capturing, transparent state until a caller enables
            // capture.
            this.CanMouseCapture(false);
        }

        /// <summary>
        /// 設定をセットして起動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The position is taken unscaled from the screen bounds, while the size was multiplied
            // by SystemDpiScale in GetMoniterSize.
            this.Top = moniterSize.Y;
            this.Left = moniterSize.X;
            this.Height = moniterSize.Height;
            this.Width = moniterSize.Width;
        }

        /// <summary>
        /// 指定したポイントからディスプレイの情報をRectで返す
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private Rect GetMoniterSize(Point p)
        {
            double x = 0;
            double y = 0; ;
            int width = 0;
            int height = 0;

            //　クリックしたディスプレイの位置を取得
            if((int)(p.X*10) == 0 && (int)(p.Y*10) == 0)
            {
                // A point within a tenth of a unit of the origin, for example (0.05, 0.09),
                // truncates to 0 on both axes and selects the primary screen at (0, 0).
                y = 0;
                x = 0;
                // The size is multiplied by SystemDpiScale; for example, a scale of 0.8 turns a
                // 1920x1080 screen into 1536x864.
                height = (int)(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height * Dorlania.CYTETEC.Presentation.InitializePresentation.SystemDpiScale);
                width = (int)(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width * Dorlania.CYTETEC.Presentation.InitializePresentation.SystemDpiScale);
            }
            else
            {
                // A 1x1 WinForms form that is never shown is placed at the point, so that
                // Screen.GetBounds can report the monitor containing it.
                System.Windows.Forms.Form dlgmark = new System.Windows.Forms.Form();
                dlgmark.Width = 1;
                dlgmark.Height = 1;

                // Adding 0.5 before truncating rounds positive coordinates to the nearest pixel:
                // 100.4 gives 100 and 100.6 gives 101.
                dlgmark.Left = (int)(p.X+0.5);
                dlgmark.Top = (int)(p.Y+0.5);

                x = System.Windows.Forms.Screen.GetBounds(dlgmark).X;
                y = System.Windows.Forms.Screen.GetBounds(dlgmark).Y;
                height = (int)(System.Windows.Forms.Screen.GetBounds(dlgmark).Height * Dorlania.CYTETEC.Presentation.InitializePresentation.SystemDpiScale);
                width = (int)(System.Windows.Forms.Screen.GetBounds(dlgmark).Width * Dorlania.CYTETEC.Presentation.InitializePresentation.SystemDpiScale);

                // The helper form is closed and disposed as soon as the bounds have been read.
                dlgmark.Close();
                dlgmark.Dispose();
            }
            return new Rect(x, y, width, height);
        }

        /// <summary>
        /// キャプチャを可能に
        /// </summary>
        /// <param name="CanCapture"></param>
        /// <param name="csr"></param>
        public void CanMouseCapture(bool CanCapture, Cursor csr = null)
        {
            try
            {
                if (CanCapture)
                {
                    // FindResource hands back the resource instance itself, which lets
                    // Window_PreviewMouseDown recognise the translucent state by comparing
                    // references.
                    this.CaptureGrid.Background = this.FindResource("TranslucenceBrush") as SolidColorBrush;
                    this.CaptureGridBorder.BorderBrush = this.FindResource("TranslucenceBrush") as SolidColorBrush;
                    // Only the enabling branch sets the cursor; the default null csr clears it, so
                    // the window falls back to its default cursor.
                    this.Cursor = csr;
                }
                else
                {
                    this.CaptureGrid.Background = this.FindResource("TransparentBrush") as SolidColorBrush;
                    this.CaptureGridBorder.BorderBrush = this.FindResource("TransparentBrush") as SolidColorBrush;
                }
            }
            catch
            {
                // If a brush resource cannot be found, white brushes with alpha 1 (capturing) or 0
                // (not capturing) are used instead, and the cursor is reset.
                this.CaptureGrid.Background = new SolidColorBrush(Color.FromArgb(Convert.ToByte(CanCapture?1:0), 255, 255, 255));
                this.CaptureGridBorder.BorderBrush = new SolidColorBrush(Color.FromArgb(Convert.ToByte(CanCapture ? 1 : 0), 255, 255, 255));
                this.Cursor = null;
            }
        }

        /// <summary>
        /// プレビューマウスダウン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            //　設定ウィンドウの上ならキャプチャしない
            Point p = e.GetPosition(this);

            // The press position, taken relative to this overlay, is tested against the settings
            // window's Left, Top, Width and Height.
            if (IsHit(new Rect(ownerSettingWindow.Left, ownerSettingWindow.Top, ownerSettingWindow.Width, ownerSettingWindow.Height), p))
            {
                // 設定ウィンドウの上でマウスダウンを検知したらマウスをキャプチャしないように
                if (this.CaptureGrid.Background == this.FindResource("TranslucenceBrush") as SolidColorBrush)
                {
                    // Only the grid background is cleared; the border keeps its brush until
                    // CanMouseCapture runs again.
                    this.CaptureGrid.Background = this.FindResource("TransparentBrush") as SolidColorBrush;
                }
            }
        }

        /// <summary>
        /// マウスムーブ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            this.ownerCanvasViewWindow.InkCanvasOnHtml_MouseMove(sender, e);
        }

        /// <summary>
        /// マウスアップ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the button always ends capture before the canvas window handles the
            // release.
            CanMouseCapture(false);
            this.ownerCanvasViewWindow.InkCanvasOnHtml_MouseUp(sender, e);
        }

        /// <summary>
        /// 指定したポイントが矩形上にあるか調べる
        /// </summary>
        /// <param name="r"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        private bool IsHit(Rect r, Point p)
        {
            bool returnFlag = false;
            // Coordinates are compared as tenths truncated to int, with strict inequalities, so a
            // point on an edge counts as outside; the right and bottom edges are truncated to
            // whole units before scaling. Example: r = (100, 50, 200, 100) needs 1000 < p.X*10 <
            // 3000, so p.X = 100.05 misses and 100.2 hits.
            returnFlag = ((int)(r.X*10) < (int)(p.X*10) && (int)(p.X*10) < (int)(r.X + r.Width)*10 && (int)(r.Y * 10) < (int)(p.Y*10) && (int)(p.Y*10) < (int)(r.Y + r.Height) * 10);
            return returnFlag;
        }
    }
}
