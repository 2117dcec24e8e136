/*
 * Shows a capture frame window that restores its last bounds from the presentation settings when
 * created, moves when dragged with the left button, and saves its bounds back when it closes. The
 * constructor and the Closed handler share one Rect text format, so both must keep using it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Input;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// CaptureRegionFrameDialog.xaml の相互作用ロジック
    /// HTML5コンテンツの上に置くキャプチャ範囲の枠。開いている間はキャプチャが枠の内側（gridRegion）を写す。
    /// 枠の内側は透明で、下の書き込みやコンテンツをそのまま操作できる
    /// </summary>
    public partial class CaptureRegionFrameDialog : Window
    {
        /// <summary>
        /// コンストラクタ（前回閉じたときの位置と大きさで開く）
        /// </summary>
        public CaptureRegionFrameDialog()
        {
            InitializeComponent();

            if (!string.IsNullOrEmpty(InitializePresentation.CaptureRegionFrame))
            {
                // A saved value that cannot be parsed is ignored, and the window keeps its default
                // size and position.
                try
                {
                    // Rect.Parse reads the invariant form that Window_Closed writes:
                    // "100,50,640,480" gives Left 100, Top 50, Width 640 and Height 480.
                    Rect rect = Rect.Parse(InitializePresentation.CaptureRegionFrame);
                    this.Width = rect.Width;
                    this.Height = rect.Height;
                    this.Left = rect.Left;
                    this.Top = rect.Top;
                    // Manual placement makes WPF use the restored Left and Top instead of
                    // computing a startup position.
                    this.WindowStartupLocation = WindowStartupLocation.Manual;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 枠をつかんで移動する
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 位置と大きさを設定ファイルに保存する
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            // ActualWidth and ActualHeight give the rendered size. The invariant culture keeps the
            // decimal separators readable by Rect.Parse whatever the user's locale.
            InitializePresentation.CaptureRegionFrame = new Rect(this.Left, this.Top, this.ActualWidth, this.ActualHeight).ToString(CultureInfo.InvariantCulture);
            InitializePresentation.SaveConfigData();
        }
    }
}
