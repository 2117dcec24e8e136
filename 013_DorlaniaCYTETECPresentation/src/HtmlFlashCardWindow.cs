/*
 * Reports a flash-card loading failure by showing the given message in a box owned by this window,
 * then closes the window.
 */
using System.Windows;
using Dorlania.CYTETEC.Presentation.Classes;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// HTMLフラッシュカード表示ウィンドウ
    /// </summary>
    public class HtmlFlashCardWindow : Window
    {
        /// <summary>
        /// フラッシュカード読み込み失敗時の処理
        /// </summary>
        /// <param name="message">エラーメッセージ</param>
        public void FlashCardError(string message)
        {
            MessageBoxEx.Show(this, message);
            this.Close();
        }
    }
}
