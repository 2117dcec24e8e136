/*
 * Switches the HTML5 canvas into eraser mode when the button is clicked, reaching the canvas
 * through the owner of the window that hosts this control. The canvas receives three calls in
 * order: eraser style, then cursor, then current mode. All three sit inside one try block, so a
 * failure in any of them shows a message box and does not propagate.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Dorlania.CYTETEC.Presentation.Classes;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// HTML5用の消しゴム
    /// </summary>
    public partial class UCHtml5Eraser : UserControl
    {
        public UCHtml5Eraser()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 設定画面の持ち主のキャンバスを消しゴムモードにする
        /// </summary>
        public void buttonEraser_Click(object sender, RoutedEventArgs e)
        {
            Window window = Window.GetWindow(this);
            Html5CanvasViewWindow canvasViewWindow = (window == null) ? null : window.Owner as Html5CanvasViewWindow;
            // If the control is not in a window yet, or that window's owner is some other kind of
            // window, the click does nothing.
            if (canvasViewWindow == null)
            {
                return;
            }

            try
            {
                canvasViewWindow.SetEraserStyle();
                canvasViewWindow.SetCursor("EraserMode", null);
                canvasViewWindow.SetModeNow("EraserMode", null);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(window, "消しゴムへの切り替えに失敗しました。\n\n【エラー詳細】" + ex.Message, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
    }
}
