/*
 * Hosts an HTML page in a WebBrowser. The page is either the given HTML file or, for text viewing,
 * the bundled viewer page that receives the content path. When loading completes, the path is sent
 * to the page script and saved annotations are restored from a file beside the temporary content
 * object. On closing, the script's data is written back unless the window is read-only, or is in
 * file mode without being opened as material. The page script calls the public methods below
 * through ObjectForScripting to control the menus, the zoom buttons and the wait cursor.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Common.JS;
using GlobalMethod = Dorlania.CYTETEC.Presentation.Common.JS.GlobalMethod;
using JSConstMembers = Dorlania.CYTETEC.Presentation.Common.JS.ConstMembers;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// HTMLContentsWindow.xaml の相互作用ロジック
    /// HTMLファイル（文書閲覧の場合はtextview.htmlにデータを読み込ませたもの）を表示する
    /// </summary>
    public partial class HTMLContentsWindow : BaseContentsWindow
    {
        /// <summary>
        /// 文書閲覧（htmltextview）の場合はtrue
        /// </summary>
        private bool isTextView;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="presenWindow">開いたプレゼンウィンドウ</param>
        /// <param name="bookSettingData">システム設定情報</param>
        /// <param name="contentsPath">HTMLファイル（文書閲覧の場合はそのデータ）のパス</param>
        /// <param name="isTextView">文書閲覧の場合はtrue</param>
        /// <param name="title">タイトル</param>
        /// <param name="isReadOnly">読込専用</param>
        /// <param name="isMaterial">教材として開く場合はtrue</param>
        public HTMLContentsWindow(PresenTemplateWindow presenWindow, BookSettingData bookSettingData, string contentsPath, bool isTextView, string title = "", bool isReadOnly = false, bool isMaterial = false)
            : base(bookSettingData, contentsPath, isReadOnly, isMaterial, title)
        {
            InitializeComponent();

            // Hands the menu controls created by InitializeComponent to the base class, so this
            // has to follow that call.
            baseBorderMenu = borderMenu;
            baseBorderSubMenu = borderSubMenu;
            baseUCSubEngMenuItem = UCSubEngMenuItem;

            this.isTextView = isTextView;
            this.OpenOwner = presenWindow;

            // ページが読み込みを終えるまで待機カーソル
            this.Cursor = Cursors.Wait;

            GlobalMethod.BrowserDefaultSetting(this.webBrowser);
            // Set before navigating so the page script can call this window from its first load.
            this.webBrowser.ObjectForScripting = new ObjectForScripting(this);
            // For text view the viewer page is loaded and the content path is passed later, in
            // LoadCompleted. Otherwise the content file itself is shown.
            string pagePath = isTextView ? Path.Combine(GlobalMethod.GetJSPath(), JSConstMembers.Path.TextViewFile) : contentsPath;
            // Uri needs an absolute path; a relative one throws here.
            this.webBrowser.Navigate(new Uri(pagePath));
        }

        /// <summary>
        /// 書き込みの保存ファイル（保存用XMLと同じ名前の.dat）
        /// </summary>
        private string saveDataPath
        {
            // The temporary object path with its extension changed to JsonExtension. When there is
            // no temporary path, this is null, which turns off both restore and save.
            get { return this.tempContentObjectPath == null ? null : Path.ChangeExtension(this.tempContentObjectPath, JSConstMembers.Path.JsonExtension); }
        }

        private void webBrowser_LoadCompleted(object sender, NavigationEventArgs e)
        {
            // 表示するデータを渡し、保存されている書き込みを戻す
            GlobalMethod.InvokeScript(this.webBrowser, JSConstMembers.ScriptName.PrepareData, GlobalMethod.ConvertPathForJS(this.ContentsPath));

            // Restoring runs after the prepare call so the page already has its data. The saved
            // text is passed as it is, and text view uses its own restore function.
            string dataPath = this.saveDataPath;
            if (dataPath != null && File.Exists(dataPath))
            {
                GlobalMethod.InvokeScript(this.webBrowser,
                    this.isTextView ? JSConstMembers.ScriptName.RestoreDataForTextView : JSConstMembers.ScriptName.RestoreData,
                    File.ReadAllText(dataPath));
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // A handler that has already cancelled closing leaves the window open, so nothing is
            // saved.
            if (e.Cancel || this.isReadOnly || (this.isFileMode && !this.isMaterial))
            {
                return;
            }

            string dataPath = this.saveDataPath;
            // If the script returns null or anything other than a string, saving is skipped and
            // the existing file stays as it was.
            var data = GlobalMethod.InvokeScript(this.webBrowser, JSConstMembers.ScriptName.SaveData) as string;
            if (dataPath != null && data != null)
            {
                try
                {
                    // Replaces the whole file. A failure shows a message but does not stop the
                    // window from closing.
                    File.WriteAllText(dataPath, data);
                }
                catch
                {
                    MessageBoxEx.Show(this, "書き込みの保存に失敗しました。");
                }
            }
        }

        private void buttonWindowState_Click(object sender, RoutedEventArgs e)
        {
            // Toggles between maximized and normal. Both caption buttons then show the next
            // action: "小さく表示" while maximized, "最大化" otherwise.
            this.WindowState = (this.WindowState == WindowState.Maximized) ? WindowState.Normal : WindowState.Maximized;
            string caption = (this.WindowState == WindowState.Maximized) ? "小さく表示" : "最大化";
            this.buttonWindowStateLeft.Content = caption;
            this.buttonWindowStateRight.Content = caption;
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #region スクリプトから呼び出し（ObjectForScripting）

        /// <summary>
        /// 拡大・縮小の可否
        /// </summary>
        public void ZoomCheck(string enableZoomIn, string enableZoomOut)
        {
            bool isZoomIn, isZoomOut;
            // Script passes strings. Both must parse as booleans, case-insensitively, and a menu
            // control must exist; otherwise the call is ignored.
            if (this.MenuControl != null && bool.TryParse(enableZoomIn, out isZoomIn) && bool.TryParse(enableZoomOut, out isZoomOut))
            {
                this.MenuControl.ZoomCheck(isZoomIn, isZoomOut);
            }
        }

        /// <summary>
        /// 読み込み完了
        /// </summary>
        public void WebBrowserLoadCompleted()
        {
            this.Cursor = null;
        }

        /// <summary>
        /// 目次、補助目次用のメニューを制御する
        /// </summary>
        public void MenuDisabled(string isDisable)
        {
            // The table-of-contents call and the quiz call both enable or disable the whole menu
            // control.
            this.setMenuEnabled(isDisable);
        }

        /// <summary>
        /// クイズ用のメニューを制御する
        /// </summary>
        public void FlashCardDisabled(string isDisable)
        {
            this.setMenuEnabled(isDisable);
        }

        private void setMenuEnabled(string isDisable)
        {
            bool disable;
            if (this.MenuControl != null && bool.TryParse(isDisable, out disable))
            {
                // "true" disables and "false" enables; any other text is ignored.
                this.MenuControl.IsEnabled = !disable;
            }
        }

        /// <summary>
        /// テキストビューア用のメニュー（文字の大きさ・行間）を制御する
        /// </summary>
        public void TextSettingDisabled(string isDisable)
        {
            bool disable;
            if (this.MenuControl != null && bool.TryParse(isDisable, out disable))
            {
                // Only these four named controls change; other menu items keep their state.
                foreach (string name in new[] { "buttonTextSizeUp", "buttonTextSizeDown", "buttonTextLeadingUp", "buttonTextLeadingDown" })
                {
                    this.MenuControl.EnableControlFromName(name, !disable);
                }
            }
        }

        /// <summary>
        /// テキストビューアの読み込み完了：文字の大きさと行間を設定する
        /// </summary>
        public void TextLoadCompleted()
        {
            // Each load of the viewer starts from the default text size and leading.
            GlobalMethod.InvokeScript(this.webBrowser, JSConstMembers.ScriptName.SetTextTettings,
                JSConstMembers.TextViewInfoList.DefaultTextSize, JSConstMembers.TextViewInfoList.DefaultTextLeading);
            this.Cursor = null;
        }

        /// <summary>
        /// テキストビューア起動時のロード失敗
        /// </summary>
        public void TextViewError(string message)
        {
            MessageBoxEx.Show(this, message);
            // Close still raises Window_Closing, which may ask the page for data to save.
            this.Close();
        }

        #endregion
    }
}
