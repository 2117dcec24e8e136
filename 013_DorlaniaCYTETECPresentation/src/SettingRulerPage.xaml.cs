/*
 * Settings page that offers the tools named by the five listBoxItem constants, plus the eraser and
 * all-clear controls. The constructor puts the flash control into StationeryMode. Page_Loaded
 * hooks up the tool buttons, the eraser item and the all-clear button. Each handler calls one
 * named flash function and shows a warning when the call throws or returns an unexpected result.
 * With no flash control, the handlers change only the UI and show the all-clear confirmation.
 */
using Dorlania.CYTETEC.Common.FlashLoader;
using Dorlania.CYTETEC.Presentation.Classes;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// SettingRulerPage.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingRulerPage : SettingPage
    {
        /// <summary>
        /// These match the Name of the buttons in UCRulerKind.wrapPanelRuler; kindChecked switches
        /// on them.
        /// </summary>
        private const string ruler = "listBoxItemRuler";
        private const string triangle30 = "listBoxItemTriangle30";
        private const string triangle45 = "listBoxItemTriangle45";
        private const string graduator = "listBoxItemGraduator";
        private const string compass = "listBoxItemCompass";
        private UCFlashControl flashControl;
        /// <summary>
        /// Flash function name of the last chosen tool.
        /// </summary>
        private string rulerMode = "CreateRuler";

        public SettingRulerPage(UCFlashControl flashControl, string title = "")
        {
            InitializeComponent();

            this.flashControl = flashControl;
            if (!String.IsNullOrEmpty(title))
            {
                textBlockTitle.Visibility = Visibility.Visible;
                textBlockTitle.Text = title;
            }
            try
            {
                // An exception from this call is caught and shown, and the page is still built.
                if (this.flashControl != null) this.flashControl.CallFunction("StationeryMode");

            }
            catch
            {
                MessageBoxEx.Show(Window.GetWindow(this), "教具の設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
            }
        }

        /// <summary>
        /// Pageが読み込まれたら定規リストボックスのイベントを追加する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Added on the panel, so this one handler receives the bubbled Click of every tool
            // button inside it.
            UCRulerKind.wrapPanelRuler.AddHandler(Button.ClickEvent, new RoutedEventHandler(kindChecked));

            // Selected is raised only when the eraser item becomes selected, not when it is
            // deselected.
            UCEraserMode.listBoxItemEraser.AddHandler(ListBoxItem.SelectedEvent, new RoutedEventHandler(eraserMode));
            UCEraserMode.buttonAllClear.AddHandler(Button.ClickEvent, new RoutedEventHandler(buttonAllClear_ButtonClick));
        }

        private void kindChecked(object sender, RoutedEventArgs e)
        {
            if (e.Source is Button)
            {
                Button button = e.Source as Button;
                if (button == null) return;

                try
                {
                    // Example: a button named listBoxItemTriangle45 sets rulerMode to
                    // CreateTriangle45; any unlisted name gives CreateRuler.
                    switch (button.Name)
                    {
                        case ruler:
                            rulerMode = "CreateRuler";
                            break;
                        case triangle30:
                            rulerMode = "CreateTriangle30";
                            break;
                        case triangle45:
                            rulerMode = "CreateTriangle45";
                            break;
                        case graduator:
                            rulerMode = "CreateGraduator";
                            break;
                        case compass:
                            rulerMode = "CreateCompass";
                            break;
                        default:
                            rulerMode = "CreateRuler";
                            break;
                    }

                    // Deselecting does not raise Selected, so eraserMode does not run here.
                    UCEraserMode.listBoxItemEraser.IsSelected = false;
                    if (this.flashControl != null)
                    {
                        // Only the result of the tool call below is checked; the NoMode result is
                        // ignored.
                        this.flashControl.CallFunction("NoMode", false);
                        object result = this.flashControl.CallFunction(rulerMode);
                        bool isOk;
                        // Success here means the result text parses as a Boolean, either true or
                        // false; any other text shows the warning. A null result makes ToString
                        // throw, and the catch reports it.
                        if (!Boolean.TryParse(result.ToString(), out isOk))
                        {
                            MessageBoxEx.Show(Window.GetWindow(this), "教具の選択に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                            return;
                        }
                    }
                }
                catch
                {
                    MessageBoxEx.Show(Window.GetWindow(this), "教具の選択に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                }
            }
        }
        /// <summary>
        /// 消しゴムボタンを押した時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void eraserMode(object sender, RoutedEventArgs e)
        {
            if (sender is ListBoxItem)
            {
                try
                {
                    if (this.flashControl != null)
                    {
                        // Only the exact lowercase text "false" counts as failure; any other text
                        // is taken as success.
                        if (this.flashControl.CallFunction("EraserMode", false).ToString() == "false")
                        {
                            MessageBoxEx.Show(Window.GetWindow(this), "消しゴムへの切り替えに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                        }
                    }
                }
                catch
                {
                    MessageBoxEx.Show(Window.GetWindow(this), "消しゴムへの切り替えに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                }
            }
        }
        /// <summary>
        /// 全消ボタンを押した時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAllClear_ButtonClick(object sender, RoutedEventArgs e)
        {
            MessageBoxResult isMessageBoxResult = MessageBoxEx.Show(Window.GetWindow(this), MessageBoxEx.FixedPhrase.AllEraseAgreement, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Cancel);
            // As on the eraser page, only No aborts, but here EraserMode is called once, with
            // true, and not again with false.
            if (isMessageBoxResult == MessageBoxResult.No) return;

            try
            {
                if (this.flashControl != null)
                {
                    String isOk = this.flashControl.CallFunction("EraserMode", true).ToString();
                    if (!Boolean.Parse(isOk))
                    {
                        MessageBoxEx.Show(Window.GetWindow(this), "消しゴムへの切り替えに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                        return;
                    }
                }
            }
            catch
            {
                MessageBoxEx.Show(Window.GetWindow(this), "消しゴムへの切り替えに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
            }
        }
    }
}
