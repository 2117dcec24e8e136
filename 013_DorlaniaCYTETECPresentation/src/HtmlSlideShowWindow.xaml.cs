/*
 * Hosts an HTML slideshow page in a WebBrowser and connects it to WPF controls. The constructor
 * points the browser at the slideshow page under the JS folder and sets the scripting object. Once
 * LoadCompleted fires, the slide data path is passed to the page's init script. The Play, Stop,
 * Prev and Next buttons each call a named script function. The public UpdateSlideCnt and
 * UpdatePlayPause refresh the counter text and the play/stop buttons from string values.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Navigation;
using Dorlania.CYTETEC.Presentation.Common.JS;
using JSConstMembers = Dorlania.CYTETEC.Presentation.Common.JS.ConstMembers;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// HtmlSlideShowWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class HtmlSlideShowWindow : Window
    {
        /// <summary>
        /// スライドショーデータ(.dat)のパス
        /// </summary>
        private string slideDataPath;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="slideDataPath">スライドショーデータのパス</param>
        /// <param name="title">タイトル</param>
        public HtmlSlideShowWindow(string slideDataPath, string title)
        {
            InitializeComponent();

            // Kept until LoadCompleted, because the script that reads it exists only after the
            // page has loaded.
            this.slideDataPath = slideDataPath;
            this.Title = title ?? string.Empty;

            // Uri below needs this combined path to be absolute, because the Uri constructor
            // throws UriFormatException on a relative string.
            string htmlPath = Path.Combine(GlobalMethod.GetJSPath(), JSConstMembers.Path.SlideshowFile);

            GlobalMethod.BrowserDefaultSetting(this.webBrowser);
            // Set before Navigate so the object is in place when the page's script first runs; the
            // page reaches it as window.external.
            this.webBrowser.ObjectForScripting = new ObjectForScripting(this);
            this.webBrowser.Navigate(new Uri(htmlPath));
        }

        /// <summary>
        /// Runs only after navigation finishes, because InvokeScript needs the page's functions to
        /// exist. The data path goes through ConvertPathForJS before it is passed as the init
        /// argument.
        /// </summary>
        private void webBrowser_LoadCompleted(object sender, NavigationEventArgs e)
        {
            GlobalMethod.InvokeScript(this.webBrowser, JSConstMembers.ScriptName.InitSlideShow, GlobalMethod.ConvertPathForJS(this.slideDataPath));
        }

        /// <summary>
        /// スライドが切り替わった（スクリプトから呼び出し）
        /// </summary>
        /// <param name="nowSlide">表示中のスライド</param>
        /// <param name="totalSlide">スライド総数</param>
        public void UpdateSlideCnt(string nowSlide, string totalSlide)
        {
            // Values are shown as given, with no numeric check; for example, "3" and "12" become
            // "3 / 12".
            this.textBlockSlideCount.Text = string.Format("{0} / {1}", nowSlide, totalSlide);
        }

        /// <summary>
        /// 再生・停止状態が切り替わった（スクリプトから呼び出し）
        /// </summary>
        /// <param name="isPlay">再生状態:0 停止状態:1 表示なし:2 終了状態:3</param>
        public void UpdatePlayPause(string isPlay)
        {
            // Only "0" and "2" are special: "0" shows Stop and "2" hides both buttons. "1", "3",
            // null and any other string fall to default and show Play.
            switch (isPlay)
            {
                case "0":
                    this.buttonPlay.Visibility = Visibility.Collapsed;
                    this.buttonStop.Visibility = Visibility.Visible;
                    break;
                case "2":
                    this.buttonPlay.Visibility = Visibility.Collapsed;
                    this.buttonStop.Visibility = Visibility.Collapsed;
                    break;
                default:
                    this.buttonPlay.Visibility = Visibility.Visible;
                    this.buttonStop.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// Play, Stop, Prev and Next only invoke the named script function; the window keeps no
        /// slide state of its own.
        /// </summary>
        private void buttonPlay_Click(object sender, RoutedEventArgs e)
        {
            GlobalMethod.InvokeScript(this.webBrowser, JSConstMembers.ScriptName.OnPlay);
        }

        private void buttonStop_Click(object sender, RoutedEventArgs e)
        {
            GlobalMethod.InvokeScript(this.webBrowser, JSConstMembers.ScriptName.OnStop);
        }

        private void buttonPrev_Click(object sender, RoutedEventArgs e)
        {
            GlobalMethod.InvokeScript(this.webBrowser, JSConstMembers.ScriptName.OnPrev);
        }

        private void buttonNext_Click(object sender, RoutedEventArgs e)
        {
            GlobalMethod.InvokeScript(this.webBrowser, JSConstMembers.ScriptName.OnNext);
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // The browser is disposed only after the window has closed, and then any owner is
            // brought back to the front.
            this.webBrowser.Dispose();
            if (this.Owner != null)
            {
                this.Owner.Activate();
            }
        }
    }
}
