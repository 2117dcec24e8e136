/*
 * Gives every window derived from it the same startup behaviour: once WPF raises Initialized, the
 * window is kept off the taskbar, centred on its owner and given a default font, background and
 * text rendering through setDefaultStyle, which subclasses may override.
 */
using System.Windows;
using System.Windows.Media;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    /// <summary>
    /// sprUploader のウィンドウ基底クラス
    /// </summary>
    public class BaseWindow: Window
    {
        /// <summary>
        /// 最大化対応ウィンドウのサイズを指定
        /// </summary>
        protected Rect fullRect;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BaseWindow()
        {
            this.Initialized += WindowBase_Initialized;
        }

        /// <summary>
        /// ウィンドウインスタンスを初期化した時に実行
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void WindowBase_Initialized(object sender, System.EventArgs e)
        {
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // setDefaultStyle is virtual, so an override in a derived window replaces all four
            // defaults unless it calls the base method.
            setDefaultStyle();
        }

        /// <summary>
        /// デフォルトのスタイルを設定する
        /// </summary>
        protected virtual void setDefaultStyle()
        {
            FontFamily = new FontFamily("MS UI Gothic");
            Background = Brushes.AliceBlue;
            SetValue(TextOptions.TextFormattingModeProperty, TextFormattingMode.Display);
            SetValue(TextOptions.TextRenderingModeProperty, TextRenderingMode.ClearType);
        }
    }
}
