/*
 * Settings page that puts the drawing surface into eraser mode when it loads and offers an
 * all-clear button. Each action goes through the flash control when one was passed in, and
 * otherwise through the web browser path. Failures are reported in a warning message box.
 * Page_Loaded attaches the all-clear handler only after eraser mode has started, so a failed start
 * leaves that button without a handler.
 */
using Dorlania.CYTETEC.Common.FlashLoader;
using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Common.JS;
using GlobalMethod = Dorlania.CYTETEC.Presentation.Common.JS.GlobalMethod;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// SettingEraserPage.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingEraserPage : SettingPage
    {
        private const string eraser = "listBoxItemEraser";
        private UCFlashControl flashControl;
        /// <summary>
        /// The title text block is shown only for a non-empty title; otherwise it keeps its XAML
        /// visibility.
        /// </summary>
        public SettingEraserPage(UCFlashControl flashControl, string title = "")
        {
            InitializeComponent();
            this.flashControl = flashControl;
            if (!String.IsNullOrEmpty(title))
            {
                textBlockTitle.Visibility = Visibility.Visible;
                textBlockTitle.Text = title;
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            UCEraserMode.listBoxEraser.SelectedIndex = 0;

            try
            {
                if (this.flashControl != null)
                {
                    // The flash result is read as text. Boolean.Parse throws on anything but true
                    // or false text (case ignored, whitespace trimmed), and that exception lands
                    // in the catch below, which shows its message.
                    String isOk = this.flashControl.CallFunction("EraserMode", false).ToString();
                    if (!Boolean.Parse(isOk))
                    {
                        MessageBoxEx.Show(Window.GetWindow(this), "消しゴムの起動に失敗しました。\n\n【エラー詳細】"+isOk, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                        return; 
                    }
                }
                else
                {
                    changeDeleteModeToWebBrowser();
                }
            }
            catch(Exception ex)
            {
                MessageBoxEx.Show(Window.GetWindow(this), "消しゴムの起動に失敗しました。\n\n【エラー詳細】"+ex.Message, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                return;
            }
            UCEraserMode.buttonAllClear.AddHandler(Button.ClickEvent, new RoutedEventHandler(buttonAllClear_ButtonClick));
        }

        private void buttonAllClear_ButtonClick(object sender, RoutedEventArgs e)
        {
            MessageBoxResult isMessageBoxResult = MessageBoxEx.Show(Window.GetWindow(this), MessageBoxEx.FixedPhrase.AllEraseAgreement, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Cancel);
            // Only an explicit No aborts; any other result goes on to clear.
            if (isMessageBoxResult == MessageBoxResult.No) return;

            try
            {
                if (this.flashControl != null)
                {
                    // EraserMode is called with true and then with false; each call must report
                    // true, and the first failure stops with a warning.
                    String isOk = this.flashControl.CallFunction("EraserMode", true).ToString();
                    if (!Boolean.Parse(isOk))
                    {
                        MessageBoxEx.Show(Window.GetWindow(this), "消しゴムへの切り替えに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                        return;
                    }
                    isOk = this.flashControl.CallFunction("EraserMode", false).ToString();
                    if (!Boolean.Parse(isOk))
                    {
                        MessageBoxEx.Show(Window.GetWindow(this), "消しゴムへの切り替えに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                            return;
                    }
                }
                else
                {
                    // Without flash, the clear runs as a page script, followed by the same
                    // changeDeleteModeToWebBrowser call that Page_Loaded makes.
                    GlobalMethod.InvokeScript(webBrowser, "dorlania.draw.ClearAllDraw");
                    changeDeleteModeToWebBrowser();
                }
            }
            catch
            {
                // Any exception, including a parse failure, ends in the same warning without
                // detail.
                MessageBoxEx.Show(Window.GetWindow(this), "消しゴムへの切り替えに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
            }
        }
    }
}
