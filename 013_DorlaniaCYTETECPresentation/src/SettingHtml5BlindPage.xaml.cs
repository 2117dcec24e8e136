/*
 * Settings page for the blind tool of an HTML5 content viewer: it lets the user switch between
 * drawing and erasing blinds, pick a blind colour, clear all blinds after confirmation and show
 * them again. The constructor reads the saved colour name from the blind settings XML. Page_Loaded
 * then selects the matching entry in the colour list, pushes its border colour to the canvas and
 * wires the list and button handlers. The mode and colour handlers each parse the selected colour
 * item's tag into a colour and border pair, fall back to defaults, and forward the result to the
 * content window's canvas.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Webviewer5;
using System.Xml;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// SettingHtml5BlindPage.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingHtml5BlindPage : SettingPage
    {
        App appClass = Application.Current as App;

        /// <summary>
        /// Window whose CanvasViewWindow receives every blind command; only the constructor that
        /// takes a window sets it, so the parameterless constructor leaves it null.
        /// </summary>
        private Html5ContentViewWindow contentViewWindow;

        //ブラインドの各モード文字列
        private const string blindButton = "Blind";
        private const string eraserButton = "Eraser";

        //ブラインドのデフォルト設定
        private const string defaultBlindColor = "BlindWhite";
        private const string defaultBlindBorderColor = "0x000000";

        /// <summary>
        /// The colour name is what gets written back to the settings element, while the border
        /// colour is what the canvas receives through SetBlindStyle.
        /// </summary>
        private string blindColor;
        private string blindBorderColor;
        //設定しているブラインドの状態
        private enum blindMode
        {
            /// <summary>
            /// Numbering starts at 1, so ERASER is 2 and ALLCLEAR is 3; the handlers here only ever
            /// assign CREATE or ERASER.
            /// </summary>
            CREATE = 1,
            ERASER,
            ALLCLEAR
        }
        private blindMode mode;

        /// <summary>
        /// Root element of the blind settings document; its color attribute is read at construction
        /// and overwritten on each colour choice.
        /// </summary>
        private XmlElement blindElementData;

        public SettingHtml5BlindPage()
        {
            InitializeComponent();
        }

        public SettingHtml5BlindPage(Html5ContentViewWindow w, string title = "")
        {
            InitializeComponent();

            mode = blindMode.CREATE;
            contentViewWindow = w;
            if (!string.IsNullOrEmpty(title))
            {
                this.textBlockTitle.Visibility = System.Windows.Visibility.Visible;
                this.textBlockTitle.Text = title;
            }

            // Only the colour name is read from settings. The border colour stays unset here
            // unless the defaults apply, and loadBlindColor fills it in later from the matching
            // list item's tag.
            try
            {
                blindElementData = InitializePresentation.BlindSettings.DocumentElement;
                blindColor = blindElementData.GetAttribute("color");
            }
            catch
            {
                MessageBoxEx.Show(Window.GetWindow(this), "設定の読み込み中にエラーが発生しましたのでDefault設定を読み込みます");
            }
            finally
            {
                // Runs whether or not reading failed, so a missing or empty color attribute and a
                // read error both end with the default pair.
                if (string.IsNullOrEmpty(blindColor))
                {
                    blindColor = defaultBlindColor;
                    blindBorderColor = defaultBlindBorderColor;
                }
            }
        }

        /// <summary>
        /// ページがロードされた時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The colour must be matched first because SetBlindStyle needs the border colour
                // that loadBlindColor takes from the matching item's tag.
                loadBlindColor();
                contentViewWindow.CanvasViewWindow.SetBlindStyle(blindBorderColor);
            }
            catch
            {
                MessageBoxEx.Show(Window.GetWindow(this), "ブラインドの色の設定に失敗しました。");
                return;
            }

            // Handlers are attached only after the initial selection, so selecting an item inside
            // loadBlindColor does not run colorChecked or rewrite the settings; after a failure
            // above, the early return leaves all three handlers unattached.
            UCBlindMode.listBoxBlindMode.AddHandler(ListBox.SelectionChangedEvent, new SelectionChangedEventHandler(modeChecked));
            UCBlindMode.buttonAllClear.AddHandler(Button.ClickEvent, new RoutedEventHandler(buttonAllClear_ButtonClick));
            UCBlindColorType.listBoxColor.AddHandler(ListBox.SelectionChangedEvent, new SelectionChangedEventHandler(colorChecked));
        }

        /// <summary>
        /// モード切り替えのチェックボックス処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void modeChecked(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source is ListBox)
            {
                ListBoxItem listBoxItem = ((ListBox)e.Source).SelectedItem as ListBoxItem;
                // A Tag of "Blind" or any unrecognised value gives CREATE; only "Eraser" gives
                // ERASER.
                switch (listBoxItem.Tag.ToString())
                {
                    case blindButton:
                        mode = blindMode.CREATE;
                        break;
                    case eraserButton:
                        mode = blindMode.ERASER;
                        break;

                    default:
                        mode = blindMode.CREATE;
                        break;
                }

                try
                {
                    // Both values are cleared and recomputed from the colour list's current
                    // selection, so a mode change never keeps a stale or half-parsed pair.
                    blindColor = null;
                    blindBorderColor = null;
                    ListBoxItem selectItem = UCBlindColorType.listBoxColor.SelectedItem as ListBoxItem;
                    if (selectItem != null && selectItem.Tag != null)
                    {
                        //カンマで分割して格納
                        string[] colorTag = selectItem.Tag.ToString().Split(',');
                        // Tags take the form "color,border", for example "BlindWhite,0xFFFFFF";
                        // any other number of parts counts as no colour.
                        if (colorTag.Length == 2)
                        {
                            blindColor = colorTag[0];
                            blindBorderColor = colorTag[1];
                        }
                    }

                    //色のない場合デフォルトに
                    if (String.IsNullOrEmpty(blindColor) || String.IsNullOrEmpty(blindBorderColor))
                    {
                        blindColor = defaultBlindColor;
                        blindBorderColor = defaultBlindBorderColor;
                    }

                    // Each mode passes the same string as both cursor and canvas mode; any other
                    // mode value leaves the canvas untouched.
                    if (mode == blindMode.CREATE)
                    {
                        contentViewWindow.CanvasViewWindow.SetCursor("BlindMode");
                        contentViewWindow.CanvasViewWindow.SetModeNow("BlindMode");
                    }
                    else if (mode == blindMode.ERASER)
                    {
                        contentViewWindow.CanvasViewWindow.SetCursor("EraserBrindMode");
                        contentViewWindow.CanvasViewWindow.SetModeNow("EraserBrindMode");
                    }
                }
                catch (Exception err)
                {
                    MessageBoxEx.Show(Window.GetWindow(this), "ブラインドの設定に失敗しました。" + err.Message);
                }

            }
        }

        /// <summary>
        /// 色選択のチェックボックス処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void colorChecked(object sender, SelectionChangedEventArgs e)
        {

            if (e.Source is ListBox)
            {
                ListBoxItem listBoxItem = ((ListBox)e.Source).SelectedItem as ListBoxItem;
                blindColor = null;
                blindBorderColor = null;
                if (listBoxItem is ListBoxItem && listBoxItem.Tag != null)
                {
                    //カンマで分割して格納
                    string[] colorTag = listBoxItem.Tag.ToString().Split(',');
                    // Example: a tag "BlindGray,0x333333" sets blindColor to "BlindGray" and the
                    // border to "0x333333"; a tag "a,b,c" splits into three parts, so the defaults
                    // below apply.
                    if (colorTag.Length == 2)
                    {
                        blindColor = colorTag[0];
                        blindBorderColor = colorTag[1];
                    }
                }

                //色のない場合デフォルトに
                if (String.IsNullOrEmpty(blindColor) || String.IsNullOrEmpty(blindBorderColor))
                {
                    blindColor = defaultBlindColor;
                    blindBorderColor = defaultBlindBorderColor;
                }

                try
                {
                    // The canvas receives only the border colour; the colour name goes into the
                    // settings element, so the next construction of this page reselects it.
                    contentViewWindow.CanvasViewWindow.SetBlindStyle(blindBorderColor);

                    //ブラインドの色情報をdefault.xmlに登録
                    blindElementData.SetAttribute("color", blindColor);

                }
                catch (Exception err)
                {
                    MessageBoxEx.Show(Window.GetWindow(this), "ブラインドの設定に失敗しました。" + err.Message);
                }

            }

        }

        /// <summary>
        /// blindColorをロード（設定反映・表示）
        /// </summary>
        private void loadBlindColor()
        {
            // Guards the case where the constructor's fallback didn't run, so the comparison below
            // always has a colour name.
            if (String.IsNullOrEmpty(blindColor))
            {
                blindColor = defaultBlindColor;
                blindBorderColor = defaultBlindBorderColor;
            }

            //ListBoxItemの子要素を判定した後、blindColorの値とlistBoxItemの値を比較
            //一致したらブラインド色を設定
            foreach (UIElement _listBoxItem in UCBlindColorType.listBoxColor.Items)
            {
                // Entries that aren't a ListBoxItem are skipped. A ListBoxItem without a Tag, or
                // with a tag that doesn't split into exactly two parts, ends the whole scan and
                // leaves later items unchecked.
                if (_listBoxItem is ListBoxItem)
                {
                    ListBoxItem listBoxItem = _listBoxItem as ListBoxItem;
                    if (listBoxItem == null)
                    {
                        return;
                    }

                    if (listBoxItem.Tag == null)
                    {
                        return;
                    }

                    //カンマで分割して格納
                    string[] colorTag = listBoxItem.Tag.ToString().Split(',');
                    if (colorTag.Length != 2)
                    {
                        return;
                    }

                    //ブラインドの色をlist選択に反映
                    if (colorTag[0] == blindColor)
                    {
                        // On a match, the item's border part replaces blindBorderColor and the
                        // item becomes selected. The loop keeps going, so when several items share
                        // the colour name the last one wins. If none matches, blindBorderColor
                        // keeps its previous value.
                        try
                        {
                            blindBorderColor = colorTag[1];
                            listBoxItem.IsSelected = true;
                        }
                        catch
                        {
                            MessageBoxEx.Show(Window.GetWindow(this), "ブラインドの色の設定に失敗しました。");
                            return;
                        }
                    }
                }
            }
        }


        //全消去botton：Click
        private void buttonAllClear_ButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Blinds are erased only when the user answers Yes; No changes nothing.
                if (MessageBoxEx.Show(Window.GetWindow(this), MessageBoxEx.FixedPhrase.BlindEraseAgreement, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    contentViewWindow.CanvasViewWindow.EraseAllBlinds();
                }
            }
            catch
            {
                MessageBoxEx.Show(Window.GetWindow(this), "ブラインドの削除に失敗しました。");
            }
        }

        /// <summary>
        /// 再表示ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonReload_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Asks the canvas to show every blind again; a failure is reported to the user
                // instead of being propagated.
                contentViewWindow.CanvasViewWindow.ShowAllBlind();
            }
            catch
            {
                MessageBoxEx.Show(Window.GetWindow(this), "ブラインド再表示に失敗しました。");
            }
        }
    }
}
