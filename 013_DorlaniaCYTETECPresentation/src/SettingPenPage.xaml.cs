/*
 * A settings page for pen line style, colour, weight, eraser and clear-all. Each choice goes to
 * whichever drawing surface is present: the Flash control through CallFunction, or the web browser
 * through a script call. The choice is also written back into the pen settings XML element. The
 * constructor reads the starting style, colour and weight from that element and falls back to
 * defaults. Page_Loaded pushes those values to the surface and selects the matching list items,
 * and only then attaches the selection handlers. The handlers keep nowPenStyle, nowPenColor and
 * nowPenWeight current, and the load methods read them to re-sync the lists.
 */
using System.Windows;
using Dorlania.CYTETEC.Common.FlashLoader;
using System.Windows.Controls;
using Dorlania.CYTETEC.Presentation.Common.JS;
using Dorlania.CYTETEC.Presentation.Classes;
using GlobalMethod = Dorlania.CYTETEC.Presentation.Common.JS.GlobalMethod;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// ペン設定画面
    /// </summary>
    public partial class SettingPenPage : SettingPage
    {
        #region プライベート変数
        /// <summary>
        /// 線種マウス描画
        /// </summary>
        private const string lineButton = "Line";

        /// <summary>
        /// 線種自由選択
        /// </summary>
        private const string freeButton = "Free";

        /// <summary>
        /// 線種自由+直線
        /// </summary>
        private const string freeLineButton = "FreeLine";        

        /// <summary>
        /// 線種消しゴム
        /// </summary>
        private const string eraserButton = "Eraser";


        /// <summary>
        /// Adobe Flash Playerコントロールオブジェクト
        /// </summary>
        private UCFlashControl flashControl;

        /// <summary>
        /// 現在設定されているペンのスタイル
        /// </summary>
        private string nowPenStyle;

        /// <summary>
        /// 現在設定されているペンのカラー
        /// </summary>
        private string nowPenColor;

        /// <summary>
        /// 現在設定されているペンの太さ
        /// </summary>
        private int nowPenWeight = -1;

        /// <summary>
        /// ペンの設定情報
        /// </summary>
        private System.Xml.XmlElement penSettingData;
        #endregion

        /// <summary>
        /// ペンの設定画面を作成する
        /// </summary>
        public SettingPenPage(UCFlashControl flashControl, string title = "")
        {
            InitializeComponent();

            this.flashControl = flashControl;

            if (string.IsNullOrEmpty(title) == false)
            {
                this.textBlockTitle.Visibility = System.Windows.Visibility.Visible;
                this.textBlockTitle.Text = title;
            }

            //イニシャライズファイルから設定情報を打ち込む
            try
            {
                // The element is kept, not copied, so the handlers' SetAttribute calls change the
                // shared InitializePresentation.PenSettings document.
                this.penSettingData = InitializePresentation.PenSettings.DocumentElement;

                // XmlElement.GetAttribute returns an empty string for a missing attribute, not
                // null. A missing style or colour therefore survives the null checks in finally,
                // and loadPenStyle later maps an empty style to LineMode.
                this.nowPenStyle = this.penSettingData.GetAttribute("style");
                this.nowPenColor = this.penSettingData.GetAttribute("color");
                // A missing or non-numeric weight makes int.Parse throw. nowPenWeight then stays
                // at its initial -1, and finally replaces it with 2.
                this.nowPenWeight = int.Parse(this.penSettingData.GetAttribute("weight"));
            }
            catch
            {
                MessageBoxEx.Show(Window.GetWindow(this), "設定の読み込み中にエラーが発生しましたのでDefault設定を読み込みます", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            finally
            {
                // Runs whether or not reading failed, so each value that was never set gets a
                // usable default.
                if (this.nowPenStyle == null)
                {
                    this.nowPenStyle = "LineMode";
                }

                if (this.nowPenColor == null)
                {
                    this.nowPenColor = "0x000000";
                }

                if (this.nowPenWeight < 0)
                {
                    this.nowPenWeight = 2;
                }
            }
        }

        /// <summary>
        /// ロード完了時にEventを発行するようにセットする
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                //Flashファイルの時
                if (this.flashControl != null)
                {
                    // The Flash surface is put into pen mode before the load methods send it a
                    // style, weight and colour.
                    this.flashControl.CallFunction("PenMode");
                }

                // A stored style of PenMode skips the list sync, so no item is preselected from
                // settings.
                if (this.nowPenStyle != "PenMode")
                {
                    //PENMODE以外の場合は仕様を読み込む
                    this.loadPenStyle();
                    this.loadPenWeight();
                    this.loadPenColor();
                }

                //WebBrowserのペンモード情報を更新する
                if (this.webBrowser != null)
                {
                    // The web browser receives style, colour and weight in one call here. The load
                    // methods only talk to the Flash control.
                    this.sendPenModeToWebBrowser(true, this.nowPenStyle, this.nowPenColor, this.nowPenWeight);
                }

            }
            catch
            {
                MessageBoxEx.Show(Window.GetWindow(this),
                    "ペンの設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                // Returning here skips the handler registration below, so the lists stay
                // unconnected for this page.
                return;
            }


            //通常モード
            this.UCLineStylePenStyle.listBoxLineStyle.AddHandler(ListBox.SelectionChangedEvent, new SelectionChangedEventHandler(styleChecked));
            // Handlers are attached after the load methods have set IsSelected. The selections
            // made while loading therefore do not run these handlers as if the user had chosen
            // them.
            this.UCEraserMode.listBoxItemEraser.AddHandler(ListBoxItem.SelectedEvent, new RoutedEventHandler(eraserMode));
            this.UCEraserMode.buttonAllClear.AddHandler(Button.ClickEvent, new RoutedEventHandler(buttonAllClear_ButtonClick));
            this.UCWeightPenWeight.listBoxWeight.AddHandler(ListBox.SelectionChangedEvent, new SelectionChangedEventHandler(weightChecked));
            this.UCColorPenColor.listBoxColor.AddHandler(ListBox.SelectionChangedEvent, new SelectionChangedEventHandler(colorChecked));
        }

        /// <summary>
        /// ペンのスタイルボタンを押したら呼ばれるイベント
        /// </summary>
        private void styleChecked(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source is ListBox)
            {
                var listBox = (ListBox)e.Source as ListBox;
                var listBoxItem = listBox.SelectedItem as ListBoxItem;

                if (listBoxItem != null)
                {
                    // Holds the text of the Flash PenMode call's result, which is checked for
                    // "false".
                    string F=null;

                    //Flash用のペンの格納
                    switch (listBoxItem.Tag.ToString())
                    {
                        // Each tag maps to the style name stored in nowPenStyle and the XML. An
                        // unknown tag falls back to LineMode.
                        case lineButton:
                            this.nowPenStyle = "LineMode";
                            break;
                        case freeButton:
                            this.nowPenStyle = "FreeMode";
                            break;
                        case freeLineButton:
                            this.nowPenStyle = "FreeLineMode";
                            break;
                        default:
                            this.nowPenStyle = "LineMode";
                            break;
                    }

                    try
                    {
                        //Flashファイルの時
                        if (this.flashControl != null)
                        {
                            // Flash is taken out of its current mode and put back into pen mode.
                            // The style itself is sent afterwards by loadPenStyle, which calls the
                            // function named by nowPenStyle.
                            this.flashControl.CallFunction("NoMode", false).ToString();
                            F = this.flashControl.CallFunction("PenMode").ToString();
                            // The Flash side reports failure by returning the text "false". In
                            // that case nothing is re-synced and the style is not saved to the
                            // XML.
                            if (F == "false")
                            {
                                MessageBoxEx.Show(Window.GetWindow(this),
                                    "線種の設定に失敗しました。。", MessageBoxButton.OK, MessageBoxImage.Warning);
                                return;
                            }
                        }
                        else if (this.webBrowser != null)
                        {
                            //webBrowserの時
                            this.sendPenModeToWebBrowser(true, this.nowPenStyle, this.nowPenColor, this.nowPenWeight);
                        }

                        // Re-selects the list items for the current values and, on Flash, sends
                        // style, weight and colour again.
                        loadPenStyle();
                        loadPenWeight();
                        loadPenColor();

                        //削除モードのチェックボックスはオフにする
                        this.UCEraserMode.listBoxItemEraser.IsSelected = false;

                        //スタイル設定
                        this.penSettingData.SetAttribute("style", this.nowPenStyle);
                    }
                    catch
                    {
                        MessageBoxEx.Show(Window.GetWindow(this),
                            "線種の設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// 消しゴムボタンを押したら呼ばれるイベント
        /// </summary>
        private void eraserMode(object sender, RoutedEventArgs e)
        {
            if (sender is ListBoxItem)
            {
                try
                {
                    //Flashファイルの時
                    if (this.flashControl != null)
                    {
                        if (this.flashControl.CallFunction("EraserMode", false).ToString() == "false")
                        {
                            MessageBoxEx.Show(Window.GetWindow(this),
                                "消しゴムへの切り替えに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                    else
                    {
                        //webBrowserの時
                        this.changeDeleteModeToWebBrowser();
                    }
                }
                catch
                {
                    MessageBoxEx.Show(Window.GetWindow(this),
                        "消しゴムへの切り替えに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                }


                //線種の選択を解除する
                this.UCLineStylePenStyle.listBoxLineStyle.SelectedIndex = -1;
            }

        }

        /// <summary>
        /// カラーパレットのボタンを押したら呼ばれるイベント
        /// </summary>
        private void colorChecked(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source is ListBox)
            {
                var listBox = (ListBox)e.Source as ListBox;
                var listBoxItem = listBox.SelectedItem as ListBoxItem;
                // A cleared selection leaves the colour as it is. An item with no Tag throws here,
                // outside the try block.
                if (listBoxItem == null)
                {
                    return;
                }
                this.nowPenColor = listBoxItem.Tag.ToString();

                // An empty Tag falls back to the default colour 0x000000.
                if (string.IsNullOrEmpty(this.nowPenColor))
                {
                    this.nowPenColor = "0x000000";
                }

                try
                {
                    // Colour is sent to a drawing surface only when the style is not EraserMode.
                    // The XML is updated in both cases unless Flash reports failure.
                    if (this.nowPenStyle != "EraserMode")
                    {
                        //Flashファイルの時
                        if (this.flashControl != null)
                        {
                            if (this.flashControl.CallFunction("SetColor", this.nowPenColor).ToString() == "false")
                            {
                                MessageBoxEx.Show(Window.GetWindow(this),
                                    "色の設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                                return;
                            }
                        }
                        else if (this.webBrowser != null)
                        {
                            //webBrowserの時
                            GlobalMethod.InvokeScript(this.webBrowser, "dorlania.draw.SetPenColor", new object[] { GlobalMethod.ConvertColorForJS(this.nowPenColor, true) });
                        }
                    }

                    // Written as the raw Tag text, so the constructor reads back the same string
                    // next time.
                    this.penSettingData.SetAttribute("color", this.nowPenColor);
                }
                catch
                {
                    MessageBoxEx.Show(Window.GetWindow(this),
                        "色の設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                }

            }



        }

        /// <summary>
        /// 太さを変えたら呼ばれるイベント
        /// </summary>
        private void weightChecked(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source is ListBox)
            {
                var listBox = (ListBox)e.Source as ListBox;
                var listBoxItem = listBox.SelectedItem as ListBoxItem;
                try
                {
                    // The Tag must parse as an integer. A failed parse, or a cleared selection
                    // that leaves listBoxItem null, lands in the catch below and shows the
                    // warning.
                    this.nowPenWeight = int.Parse(listBoxItem.Tag.ToString());
                    // Negative values fall back to 2, the same default the constructor uses.
                    if (this.nowPenWeight < 0)
                    {
                        this.nowPenWeight = 2;
                    }

                    if (this.nowPenStyle != "EraserMode")
                    {
                        //Flashファイルの時
                        if (this.flashControl != null)
                        {
                            // A "false" result returns before the weight is saved, so the XML
                            // keeps the previous value.
                            if (this.flashControl.CallFunction("SetWeight", this.nowPenWeight).ToString() == "false")
                            {
                                MessageBoxEx.Show(Window.GetWindow(this),
                                    "太さの設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                                return;
                            }
                        }
                        else if (this.webBrowser != null)
                        {
                            //webBrowserの時
                            GlobalMethod.InvokeScript(this.webBrowser, "dorlania.draw.SetPenWidth", new object[] { GlobalMethod.ConvertWeightForJS(this.nowPenWeight, true) });
                        }
                    }

                    // Stored as decimal text, which the constructor's int.Parse reads back.
                    this.penSettingData.SetAttribute("weight", this.nowPenWeight.ToString());
                }
                catch
                {
                    MessageBoxEx.Show(Window.GetWindow(this),
                       "太さの設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        /// <summary>
        /// イニシャライズファイルから読み込まれた線種情報を設定画面に反映する
        /// </summary>
        private void loadPenStyle()
        {
            if (string.IsNullOrEmpty(this.nowPenStyle))
            {
                this.nowPenStyle = "LineMode";
            }

            // For any other style, such as EraserMode, tag stays empty, so none of the three line
            // style items matches.
            var tag = "";
            switch (this.nowPenStyle)
            {
                case "LineMode":
                    tag = lineButton;
                    break;
                case "FreeMode":
                    tag = freeButton;
                    break;
                case "FreeLineMode":
                    tag = freeLineButton;
                    break;
            }

            foreach (var item in this.UCLineStylePenStyle.listBoxLineStyle.Items)
            {
                if (item is ListBoxItem)
                {
                    var listBoxItem = item as ListBoxItem;
                    if (listBoxItem.Tag == null)
                    {
                        continue;
                    }

                    if (listBoxItem.Tag.ToString() == tag)
                    {
                        // Selecting the item here can raise SelectionChanged. It only reaches
                        // styleChecked when the handlers are already attached, which is true when
                        // this is called from styleChecked.
                        listBoxItem.IsSelected = true;

                        try
                        {
                            //Flashファイルの時
                            if (this.flashControl != null)
                            {
                                // The style name itself is the Flash function called, for example
                                // LineMode calls LineMode.
                                var F = this.flashControl.CallFunction(this.nowPenStyle).ToString();
                                if (F == "false")
                                {
                                    MessageBoxEx.Show(Window.GetWindow(this),
                                        "線種の設定に失敗しました。。", MessageBoxButton.OK, MessageBoxImage.Warning);
                                    return;
                                }
                            }

                            // Only the first item whose Tag matches is selected and sent.
                            break;
                        }
                        catch
                        {
                            MessageBoxEx.Show(Window.GetWindow(this),
                                 "線種の設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// イニシャライズファイルから読み込まれた線の色を設定画面に反映する
        /// </summary>
        private void loadPenColor()
        {
            // Matching is exact string equality against Tag.ToString(): a stored 0x000000 matches
            // an item tagged 0x000000 but not one tagged 0X000000. An empty colour is matched as
            // 0x000000, but nowPenColor itself is still what Flash receives.
            var tag = this.nowPenColor;
            if (string.IsNullOrEmpty(tag))
            {
                tag = "0x000000";
            }

            foreach (var item in this.UCColorPenColor.listBoxColor.Items)
            {
                if (item is ListBoxItem)
                {
                    var listBoxItem = item as ListBoxItem;
                    if (listBoxItem.Tag == null)
                    {
                        continue;
                    }

                    if (listBoxItem.Tag.ToString() == tag)
                    {
                        listBoxItem.IsSelected = true;

                        // In EraserMode nothing is sent and the loop does not break, so it keeps
                        // scanning the remaining items.
                        if (this.nowPenStyle != "EraserMode")
                        {
                            try
                            {
                                //Flashファイルの時
                                if (this.flashControl != null)
                                {
                                    if (this.flashControl.CallFunction("SetColor", this.nowPenColor).ToString() == "false")
                                    {
                                        MessageBoxEx.Show(Window.GetWindow(this),
                                            "マーカーの色の設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                                        return;
                                    }
                                }

                                // Stops at the first match once Flash, if present, has accepted
                                // the colour.
                                break;
                            }
                            catch
                            {
                                MessageBoxEx.Show(Window.GetWindow(this),
                                     "マーカーの色の設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// イニシャライズファイルから読み込まれた線幅情報を設定画面に反映する
        /// </summary>
        private void loadPenWeight()
        {
            // The weight is compared as decimal text: a weight of 2 gives the tag "2", which
            // matches an item whose Tag is the string "2" or the integer 2.
            var tag = this.nowPenWeight.ToString();
            if (string.IsNullOrEmpty(tag))
            {
                tag = 2.ToString();
            }

            foreach (var item in this.UCWeightPenWeight.listBoxWeight.Items)
            {
                if (item is ListBoxItem)
                {
                    var listBoxItem = item as ListBoxItem;
                    if (listBoxItem.Tag == null)
                    {
                        continue;
                    }

                    if (listBoxItem.Tag.ToString() == tag)
                    {
                        listBoxItem.IsSelected = true;
                        if (this.nowPenStyle != "EraserMode")
                        {
                            try
                            {

                                //Flashファイルの時
                                if (this.flashControl != null)
                                {
                                    // Sends the integer weight, not the tag text, to Flash.
                                    if (this.flashControl.CallFunction("SetWeight", this.nowPenWeight).ToString() == "false")
                                    {
                                        MessageBoxEx.Show(Window.GetWindow(this),
                                            "太さの設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                                        return;
                                    }
                                }

                                break;
                            }
                            catch
                            {
                                MessageBoxEx.Show(Window.GetWindow(this),
                                    "太さの設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// すべて削除ボタンが押された際に呼ばれるイベント
        /// </summary>
        private void buttonAllClear_ButtonClick(object sender, RoutedEventArgs e)
        {
            var result = MessageBoxEx.Show(Window.GetWindow(this),
                MessageBoxEx.FixedPhrase.AllEraseAgreement, MessageBoxButton.YesNo, MessageBoxImage.Question);

            // The box offers only Yes and No, so any answer other than No goes on to clear.
            if (result == MessageBoxResult.No)
            {
                return;
            }

            try
            {
                //Flashファイルの時
                if (this.flashControl != null)
                {
                    //消しゴムクリックイベント実行
                    var allDeletedFlg = this.flashControl.CallFunction("EraserMode", true).ToString();
                    if (!bool.Parse(allDeletedFlg))
                    {
                        MessageBoxEx.Show(Window.GetWindow(this),
                            "消しゴムへの切り替えに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }
                else
                {
                    //webBrowserの時
                    GlobalMethod.InvokeScript(this.webBrowser, "dorlania.draw.ClearAllDraw", new object[0]);
                }
            }
            catch
            {
                MessageBoxEx.Show(Window.GetWindow(this),
                    "消しゴムへの切り替えに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
