/*
 * Exposes C# methods to JavaScript running in a WPF WebBrowser. ComVisible makes the instance
 * reachable from script, and each public method forwards its string arguments to the hosting
 * window. Every method first checks the concrete type of the window given to the constructor and
 * does nothing for any other window type, so one bridge class serves the contents, slide show and
 * flash card windows. Arguments arrive as strings and are passed on without conversion.
 */
using System.Windows;

namespace Dorlania.CYTETEC.Presentation.Common.JS
{
    /// <summary>
    /// WebBrowserコントロール上でのJavaScriptからc#の関数を
    /// 呼び出すための「架け橋的」役割を果たすクラス。
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class ObjectForScripting
    {
        /// <summary>
        /// WebBrowserが配置されているwindow
        /// 　コンストラクタで初期化しておく
        /// </summary>
        public Window window;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="window">WebBrowserが配置されているwindow</param>
        public ObjectForScripting(Window window)
        {
            // The window is kept for the life of the bridge and tested with is on every call. A
            // null window fails every type test, so every call then does nothing.
            this.window = window;
        }

        /// <summary>
        /// WebBrowser上できまるズームイン、ズームアウトのチェック
        /// javascriptの「NotifyCheckZoomForCSharp()」から呼ばれる
        /// </summary>
        /// <param name="enableZoomIn">ZoomIn可否</param>
        /// <param name="enableZoomOut">ZoomOut可否</param>
        public void CheckZoomForWebBrowser(string enableZoomIn, string enableZoomOut)
        {
            // 呼び出し元となるwindowの種類によりインスタンス化
            if (window is HTMLContentsWindow)
            {
                (window as HTMLContentsWindow).ZoomCheck(enableZoomIn, enableZoomOut);
            }
        }

        /// <summary>
        /// ローディング画面を消去
        /// </summary>
        public void LoadComplete()
        {
            // 呼び出し元となるwindowの種類によりインスタンス化
            if (window is HTMLContentsWindow)
            {
                (window as HTMLContentsWindow).WebBrowserLoadCompleted();
            }
        }

        /// <summary>
        /// スライドショー表示のスライドが切り替わったことを受ける
        /// </summary>
        /// <param name="nowSlide">切り替わったスライド</param>
        /// <param name="totalSlide">スライド総数</param>
        public void ChangeSlide(string nowSlide, string totalSlide)
        {
            // 呼び出し元となるwindowの種類によりインスタンス化
            if (window is HtmlSlideShowWindow)
            {
                (window as HtmlSlideShowWindow).UpdateSlideCnt(nowSlide, totalSlide);
            }
        }

        /// <summary>
        /// スライドショー再生・停止状態切り替え
        /// </summary>
        /// <param name="isPlay">再生状態:0 停止状態:1 表示なし:2 終了状態:3</param>
        public void ChangePlayPause(string isPlay)
        {
            // Only HtmlSlideShowWindow handles the play state. The 0 to 3 codes in the summary
            // reach UpdatePlayPause as the raw string, for example "1" rather than 1.
            if (window is HtmlSlideShowWindow)
            {
                (window as HtmlSlideShowWindow).UpdatePlayPause(isPlay);
            }
        }

        /// <summary>
        /// 目次、補助目次用のメニューを制御する
        /// </summary>
        /// <param name="isDisable">真偽値文字列</param>
        public void MenuDisabled(string isDisable)
        {
            // 呼び出し元となるwindowの種類によりインスタンス化
            if (window is HTMLContentsWindow)
            {
                (window as HTMLContentsWindow).MenuDisabled(isDisable);
            }
        }

        /// <summary>
        /// テキストビューア用のメニューを制御する
        /// </summary>
        /// <param name="isDisable">真偽値文字列</param>
        public void TextSettingDisabled(string isDisable)
        {
            // 呼び出し元となるwindowの種類によりインスタンス化
            if (window is HTMLContentsWindow)
            {
                (window as HTMLContentsWindow).TextSettingDisabled(isDisable);
            }
        }
        /// <summary>
        /// Script calls this when the text viewer has finished loading; only HTMLContentsWindow
        /// receives it.
        /// </summary>
        public void TextLoadCompleted()
        {
            // 呼び出し元となるwindowの種類によりインスタンス化
            if (window is HTMLContentsWindow)
            {
                (window as HTMLContentsWindow).TextLoadCompleted();
            }
        }

        /// <summary>
        /// テキストビューア起動時のロード失敗を処理する
        /// </summary>
        /// <param name="message">エラーメッセージ</param>
        public void TextViewError(string message)
        {
            // 呼び出し元となるwindowの種類によりインスタンス化
            if (window is HTMLContentsWindow)
            {
                (window as HTMLContentsWindow).TextViewError(message);
            }
        }
        /// <summary>
        /// Flash card errors go to HtmlFlashCardWindow, whereas FlashCardDisabled below targets
        /// HTMLContentsWindow, so which handler runs depends on which window created this bridge.
        /// </summary>
        public void FlashCardError(string message)
        {
            // 呼び出し元となるwindowの種類によりインスタンス化
            if (window is HtmlFlashCardWindow)
            {
                (window as HtmlFlashCardWindow).FlashCardError(message);
            }
        }

        /// <summary>
        /// クイズ用のメニューを制御する
        /// </summary>
        /// <param name="isDisable">真偽値文字列</param>
        public void FlashCardDisabled(string isDisable)
        {
            // 呼び出し元となるwindowの種類によりインスタンス化
            if (window is HTMLContentsWindow)
            {
                (window as HTMLContentsWindow).FlashCardDisabled(isDisable);
            }
        }
    }
}
