/*
 * Runs the blind tool of a settings page. The user's choices of blind mode and colour in two list
 * boxes become calls to the Flash control through CallFunction or, when no Flash control was
 * passed in, script calls on webBrowser. The constructor takes the starting colour from the shared
 * blind settings XML. Page_Loaded selects the matching colour item and sends it before it wires
 * the selection and button handlers, and each later change sends mode, colour and border colour
 * together. Colour items keep a "colour,border" pair in Tag, and a pair that fails to parse falls
 * back to BlindWhite with a 0x000000 border.
 */
using System;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.IO;

using Dorlania.CYTETEC.Common;
using Dorlania.CYTETEC.Common.FlashLoader;
using Dorlania.CYTETEC.Presentation.Common.JS;
using Dorlania.CYTETEC.Presentation.Classes;
using GlobalMethod = Dorlania.CYTETEC.Presentation.Common.JS.GlobalMethod;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// SettingBlindPage.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingBlindPage : SettingPage
    {
        /// <summary>
        /// ブラインドボタン
        /// </summary>
        private const string blindButton = "Blind";

        /// <summary>
        /// 消しゴムボタン
        /// </summary>
        private const string eraserButton = "Eraser";

        /// <summary>
        /// ブラインド色初期値(White)
        /// </summary>
        private const string defaultBlindColor = "BlindWhite";

        /// <summary>
        /// ブラインドのボーダー色初期値
        /// </summary>
        private const string defaultBlindBorderColor = "0x000000";

        /// <summary>
        /// ブラインドのモード
        /// </summary>
        private enum blindMode
        {
            /// <summary>
            /// These numbers are passed as int to the Flash "BlindMode" function, so changing them
            /// changes what Flash receives; ALLCLEAR is sent only by the all-clear button, never
            /// stored in mode.
            /// </summary>
            CREATE = 1,
            ERASER = 2,
            ALLCLEAR = 3,
        }

        /// <summary>
        /// App.xaml.cs
        /// </summary>
        App appClass = System.Windows.Application.Current as App;

        /// <summary>
        /// Flash操作コントロール
        /// </summary>
        UCFlashControl flashControl;

        /// <summary>
        /// ブラインドの色
        /// </summary>
        String blindColor;

        /// <summary>
        /// ブラインドのボーダーの色
        /// </summary>
        String blindBorderColor;

        /// <summary>
        /// モード
        /// </summary>
        blindMode mode;

        /// <summary>
        /// <para>設定ファイル（XmlElement）</para>
        /// <para>この要素はInitializePresentation.BlindSettings のXmlである</para>
        /// <para>ブラインド色(blind color)</para>
        /// </summary>
        private XmlElement blindElementData;


        /// <summary>
        /// SettingBlindPage
        /// </summary>
        /// <param name="flashControl">Flash操作コントロール</param>
        /// <param name="title">タイトル</param>
        public SettingBlindPage(UCFlashControl flashControl, String title = "")
        {
            // Each new page starts in CREATE mode whatever mode the previous page was left in.
            InitializeComponent();

            //変数の初期化
            mode = blindMode.CREATE;
            // A null flashControl is allowed: every handler then falls back to script calls on
            // webBrowser, and Flash takes priority whenever both exist.
            this.flashControl = flashControl;

            //ページのタイトルを設定
            if (!string.IsNullOrEmpty(title))
            {
                // The title block is shown only for a non-empty title; otherwise it keeps whatever
                // visibility the XAML gives it.
                this.textBlockTitle.Visibility = Visibility.Visible;
                this.textBlockTitle.Text = title;
            }

            //ブラインド設定検索
            try
            {
                //ブラインドの設定ファイルから取得
                this.blindElementData = InitializePresentation.BlindSettings.DocumentElement;
                // blindElementData is the live DocumentElement of the shared settings document,
                // not a copy, so colorChecked writing to it later changes what any page built
                // afterwards reads here.
                this.blindColor = this.blindElementData.GetAttribute("color");//色

            }
            catch
            {
                // A read failure only warns: the finally block below still supplies the default
                // colour, so the page opens in a usable state.
                MessageBoxEx.Show(Window.GetWindow(this), "設定の読み込み中にエラーが発生しましたのでDefault設定を読み込みます", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            finally
            {
                //ブライドの色がない場合白をセットしておく
                if (string.IsNullOrEmpty(this.blindColor))
                {
                    // The border colour is set only in this default case; with a configured colour
                    // it stays null until loadBlindColor finds the matching list item and takes
                    // the border from its Tag.
                    this.blindColor = SettingBlindPage.defaultBlindColor;
                    this.blindBorderColor = SettingBlindPage.defaultBlindBorderColor;
                }
            }
        }


        /// <summary>
        /// SettingBlindPage読み込み完了イベント
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            //ブライドの色を読み込む
            try
            {
                // Runs before the handlers below are attached, so setting IsSelected on the
                // matching colour item does not fire colorChecked and send the colour a second
                // time.
                loadBlindColor();
            }
            catch
            {
                // Returning here leaves the mode, all-clear and colour handlers unattached, so
                // those controls do nothing on this page.
                MessageBoxEx.Show(Window.GetWindow(this), "ブラインドの色の設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }



            //ブラインドモードが変更された場合に実行するイベントハンドラーを設定
            UCBlindMode.listBoxBlindMode.AddHandler(ListBox.SelectionChangedEvent, new SelectionChangedEventHandler(modeChecked));

            //黒板消しボタンが押された場合に実行するイベントハンドラーを設定
            UCBlindMode.buttonAllClear.AddHandler(Button.ClickEvent, new RoutedEventHandler(buttonAllClear_ButtonClick));

            //ブラインド色が変更された場合に実行するイベントハンドラーを設定
            UCBlindColorType.listBoxColor.AddHandler(ListBox.SelectionChangedEvent, new SelectionChangedEventHandler(colorChecked));
        }



        /// <summary>
        /// ブラインドモード（追加・削除）変更後実行イベント
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">SelectionChangedEventArgs</param>
        private void modeChecked(object sender, SelectionChangedEventArgs e)
        {
            // Any change in the mode list lands here; the switch maps the item's Tag to a mode.
            if (e.Source is ListBox)
            {
                //選択されたリストボックスアイテムを取得
                ListBoxItem item = ((ListBox)e.Source).SelectedItem as ListBoxItem;

                //ブラインドモードをView上設定
                switch (item.Tag.ToString())
                {
                    // "Blind" and any unknown Tag both give CREATE, so only an item tagged
                    // "Eraser" turns on erasing.
                    case SettingBlindPage.blindButton:
                        this.mode = blindMode.CREATE;
                        break;
                    case SettingBlindPage.eraserButton:
                        this.mode = blindMode.ERASER;
                        break;
                    default:
                        this.mode = blindMode.CREATE;
                        break;
                }

                // The colour is read again from the colour list instead of using the stored
                // fields, because Flash's BlindMode takes mode and colours in one call.
                try
                {
                    //初期化
                    this.blindColor = null;
                    // Clearing both fields first means a missing or malformed colour item ends in
                    // the defaults below, not in a half-updated pair from the previous selection.
                    this.blindBorderColor = null;

                    //カラーモードをView上から取得
                    ListBoxItem itemColor = UCBlindColorType.listBoxColor.SelectedItem as ListBoxItem;
                    // With no colour item selected, the defaults are sent with the new mode.
                    if (itemColor != null && itemColor.Tag != null)
                    {
                        // Example: Tag "BlindWhite,0x000000" splits into colour "BlindWhite" and
                        // border "0x000000"; a Tag with no comma or with extra commas fails the
                        // length check.
                        string[] array = itemColor.Tag.ToString().Split(new char[]{','});//カラーリストボックスアイテムを「,」で分割
                        // Exactly two parts are required; otherwise both fields stay null and the
                        // defaults apply.
                        if (array.Length == 2)
                        {
                            // The first part names the blind colour and the second is the border
                            // colour.
                            this.blindColor = array[0];
                            this.blindBorderColor = array[1];
                        }
                    }

                    //見つからない場合は、初期値の色にする
                    if (String.IsNullOrEmpty(this.blindColor) || String.IsNullOrEmpty(this.blindBorderColor))
                    {
                        // The two fields are reset as a pair, so an empty border alone also
                        // discards a valid colour.
                        this.blindColor = SettingBlindPage.defaultBlindColor;
                        this.blindBorderColor = SettingBlindPage.defaultBlindBorderColor;
                    }

                    //Flash通信（オートマティックリプライなら返事を受け取る）
                    if (flashControl != null)
                    {
                        // Flash gets the mode as its number, for example 2 for ERASER, together
                        // with both colours; only the exact reply "false" counts as failure.
                        string result = flashControl.CallFunction("BlindMode", (int)this.mode, this.blindColor, this.blindBorderColor);
                        // Any other reply, including an empty string, is treated as success.
                        if (result == "false")
                        {
                            // Only the failing call is reported; the new mode stays in this.mode
                            // and is sent again with the next colour change.
                            MessageBoxEx.Show(Window.GetWindow(this), "ブラインドの設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                            // Nothing else is pending after a failed Flash call, so returning here
                            // only skips the rest of the handler.
                            return;
                        }
                    }
                    else if (webBrowser != null)
                    {
                        // The script side has separate entry points: CREATE passes only the border
                        // colour, converted for script use, while erasing passes a cursor file
                        // instead of a colour.
                        if (this.mode == blindMode.CREATE)
                        {
                            // The fill colour is not sent on this path; only the border colour
                            // reaches the script.
                            GlobalMethod.InvokeScript(webBrowser, "dorlania.draw.ChangeBlindMode", GlobalMethod.ConvertColorForJS(this.blindBorderColor, true));
                        }
                        else
                        {
                            // The eraser cursor is loaded from the directory that GetCursorPath
                            // returns; the script gets its path converted for script use.
                            string cursorPath = Path.Combine(GlobalMethod.GetCursorPath(), "blinderaser.cur");
                            // ChangeBlindDeleteMode is called only for ERASER; all other modes
                            // went through ChangeBlindMode above.
                            GlobalMethod.InvokeScript(webBrowser, "dorlania.draw.ChangeBlindDeleteMode", GlobalMethod.ConvertPathForJS(cursorPath, null));
                        }
                    }

                }
                catch (Exception exception)
                {
                    // The exception message is appended so the warning shows why the Flash or
                    // script call failed.
                    MessageBoxEx.Show(Window.GetWindow(this), "ブラインドの設定に失敗しました。" + exception.Message, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        /// <summary>
        /// ブラインド色変更後実行イベント
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">SelectionChangedEventArgs</param>
        private void colorChecked(object sender, SelectionChangedEventArgs e)
        {
            // Runs each time the colour selection changes, including when a selection is cleared,
            // when item is null and the defaults are sent.
            if (e.Source is ListBox)
            {
                //Viewからカラーモードを取得
                ListBoxItem item = ((ListBox)e.Source).SelectedItem as ListBoxItem;

                //初期化
                this.blindColor = null;
                // Cleared for the same reason as in modeChecked: a bad item must lead to the
                // defaults, not to stale values.
                this.blindBorderColor = null;

                // A null item or Tag skips parsing and leads straight to the defaults.
                if (item != null && item.Tag != null)
                {
                    // Same "colour,border" Tag format as in modeChecked; both handlers must agree
                    // on it.
                    string[] array = item.Tag.ToString().Split(new char[]{','});//カラーリストボックスアイテムを「,」で分割
                    // A Tag with other than two parts is ignored, leaving both fields null.
                    if (array.Length == 2)
                    {
                        // The colour stored here is also written back to the settings XML below.
                        this.blindColor = array[0];
                        this.blindBorderColor = array[1];
                    }
                }

                //見つからない場合は、初期値の色にする
                if (String.IsNullOrEmpty(this.blindColor) || string.IsNullOrEmpty(this.blindBorderColor))
                {
                    // Defaults are applied before the try, so even a failed call below leaves
                    // valid colour fields.
                    this.blindColor = SettingBlindPage.defaultBlindColor;
                    this.blindBorderColor = SettingBlindPage.defaultBlindBorderColor;
                }

                // The colour is sent with the current mode, so in ERASER mode Flash still receives
                // 2 together with the new colours.
                try
                {
                    //Flash通信
                    if (flashControl != null)
                    {
                        // CallFunction's reply is compared through ToString, so only the exact
                        // text "false" counts as a refusal.
                        Object resultObject = this.flashControl.CallFunction("BlindMode", (int)this.mode, this.blindColor, this.blindBorderColor);
                        // Any reply other than "false" falls through to the XML write-back.
                        if (resultObject.ToString() == "false")
                        {
                            // A rejected colour is not written to the XML; the return skips
                            // SetAttribute.
                            MessageBoxEx.Show(Window.GetWindow(this), "ブラインドの色の設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                            // Returning here keeps the last accepted colour in the settings
                            // element.
                            return;
                        }
                    }
                    else if (webBrowser != null)
                    {
                        // The script is updated only in CREATE mode; in erase mode the colour is
                        // kept and written to the XML, and it takes effect at the next mode
                        // switch.
                        if (this.mode == blindMode.CREATE)
                        {
                            // Only the border colour reaches the script on this path.
                            GlobalMethod.InvokeScript(webBrowser, "dorlania.draw.ChangeBlindMode", GlobalMethod.ConvertColorForJS(this.blindBorderColor, true));
                        }
                    }

                    //現在選択している色を、XMLの設定で持っておく
                    blindElementData.SetAttribute("color", this.blindColor);
                }
                catch (Exception exception)
                {
                    // Errors from the call or the XML write both end here, with the message
                    // appended.
                    MessageBoxEx.Show(Window.GetWindow(this), "ブラインドの設定に失敗しました。" + exception.Message, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }


        /// <summary>
        /// xmlからブラインドのカラーリストボックスを読み込む
        /// </summary>
        private void loadBlindColor()
        {
            //ブライドの色がない場合白をセットしておく
            if (string.IsNullOrEmpty(this.blindColor))
            {
                // Guards against the constructor having left no colour; the border default is set
                // only when the colour itself is missing.
                this.blindColor = SettingBlindPage.defaultBlindColor;
                this.blindBorderColor = SettingBlindPage.defaultBlindBorderColor;
            }

            //色毎に存在確認
            foreach (UIElement element in UCBlindColorType.listBoxColor.Items)
            {
                // Entries that are not ListBoxItem are skipped without stopping the scan.
                if (element is ListBoxItem)
                {
                    // The item is used for its Tag and to select it when it matches.
                    ListBoxItem item = element as ListBoxItem;
                    // Null is checked before Tag is read.
                    if (item == null)
                        return;
                    // A ListBoxItem without a Tag ends the whole scan, so items after it are never
                    // checked.
                    if (item.Tag == null)
                        return;
                    // Tags use the same "colour,border" format as in the handlers.
                    string[] array = item.Tag.ToString().Split(new char[]{','});//カラーリストボックスアイテムを「,」で分割
                    // A malformed Tag also ends the scan instead of skipping that one item.
                    if (array.Length != 2)
                        return;
                    //配列の先頭が見つかったら、
                    if (array[0] == this.blindColor)
                    {
                        // The border colour always comes from the matching item, replacing the
                        // value set by the constructor.
                        this.blindBorderColor = array[1];
                        //選択状態
                        item.IsSelected = true;

                        // Only the first matching item is selected and sent; if none matches,
                        // nothing is selected and neither Flash nor the script receives a colour.
                        try
                        {
                            //Flash通信
                            if (flashControl != null)
                            {
                                // At load this sends the mode set in the constructor, CREATE (1),
                                // with the saved colour.
                                Object resultObject = this.flashControl.CallFunction("BlindMode", (int)this.mode, this.blindColor, this.blindBorderColor);
                                // Only the exact reply "false" is a refusal; the item stays
                                // selected either way.
                                if (resultObject.ToString() == "false")
                                {
                                    // The item stays selected even when Flash refuses the colour.
                                    MessageBoxEx.Show(Window.GetWindow(this), "ブラインドの色の設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                                    // Errors are shown here and not passed on, so Page_Loaded
                                    // still attaches its handlers after them.
                                    return;
                                }
                            }
                            else if (webBrowser != null)
                            {
                                // The script gets only the border colour, as in the handlers.
                                GlobalMethod.InvokeScript(webBrowser, "dorlania.draw.ChangeBlindMode", GlobalMethod.ConvertColorForJS(this.blindBorderColor, true));
                            }

                            // The break ends the scan after the first match.
                            break;
                        }
                        catch
                        {
                            // Errors in the Flash or script call are caught here; errors from
                            // reading the list or its Tags are not caught here and go to
                            // Page_Loaded.
                            MessageBoxEx.Show(Window.GetWindow(this), "ブライドの色の設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                            // Returning here still lets Page_Loaded attach the handlers.
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 黒板消しボタン(ブラインドのALLCLEAR)
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">ButtonClickEventArgs</param>
        private void buttonAllClear_ButtonClick(object sender, RoutedEventArgs e)
        {
            // Clearing removes every blind, so it runs only after the user answers Yes; an answer
            // of No returns at once.
            if (MessageBoxEx.Show(Window.GetWindow(this), MessageBoxEx.FixedPhrase.BlindEraseAgreement, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                // Nothing is sent when the user declines.
                return;
            }

            // All-clear does not touch this.mode or the colour fields, so drawing continues in the
            // same mode afterwards.
            try
            {
                //Flash通信（オートマティックリプライなら返事を受け取る）
                if (flashControl != null)
                {
                    // ALLCLEAR (3) is sent with empty colour strings, since no colour is needed to
                    // clear.
                    Object resultObject = flashControl.CallFunction("BlindMode", (int)blindMode.ALLCLEAR, "", "");
                    // Only the exact reply "false" counts as failure.
                    if (resultObject.ToString() == "false")
                    {
                        // The same message is shown for a "false" reply and for an exception.
                        MessageBoxEx.Show(Window.GetWindow(this), "ブラインドの削除に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                        // After a refusal nothing else runs.
                        return;
                    }
                }
                else if (webBrowser != null)
                {
                    // The script path has its own clear function and takes no arguments.
                    GlobalMethod.InvokeScript(webBrowser, "dorlania.draw.ClearAllBlind");
                }
            }
            catch
            {
                // Any exception from Flash or the script ends here, with no detail shown.
                MessageBoxEx.Show(Window.GetWindow(this), "ブラインドの削除に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// 非表示ボタン(ブラインドの再表示)
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void buttonReload_Click(object sender, RoutedEventArgs e)
        {
            // Shows the blinds again; mode and colour are not sent again.
            try
            {
                // Flash is used when present; otherwise the script path runs.
                if (flashControl != null)
                {
                    //Flash通信（オートマティックリプライなら返事を受け取る）
                    Object resultObject = flashControl.CallFunction("ReloadBlind");
                    // Flash reports failure with the text "false".
                    if (resultObject.ToString() == "false")
                    {
                        // The same text is used for the exception case below.
                        MessageBoxEx.Show(Window.GetWindow(this), "ブラインド再表示に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                        // Nothing else runs after a refusal.
                        return;
                    }
                }
                else if (webBrowser != null)
                {
                    // The script counterpart takes no arguments and makes all blinds visible.
                    GlobalMethod.InvokeScript(webBrowser, "dorlania.draw.VisibleAllBlind");
                }
            }
            catch
            {
                // Any failure only warns; the page's state is unchanged.
                MessageBoxEx.Show(Window.GetWindow(this), "ブラインド再表示に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
