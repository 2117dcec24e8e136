/*
 * A settings page for the marker of the HTML5 content window. It reads the stored style, color and
 * weight from the shared marker settings document, applies them to the canvas window and mirrors
 * them into three list boxes. The constructor loads the values and fills in defaults for any it
 * could not read. Page_Loaded pushes them to the canvas, preselects the matching list items and
 * only then attaches the selection handlers. Each handler updates its field, the canvas and the
 * matching attribute on the settings root element. Choosing the eraser clears the line-style
 * selection and forwards to the eraser control's click handler.
 */
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using Dorlania.CYTETEC.Presentation.Common;
using Dorlania.CYTETEC.Presentation.Classes;

namespace Dorlania.CYTETEC.Presentation {
    /// <summary>
    /// SettingHtml5MarkerPage.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingHtml5MarkerPage : SettingPage {
        #region メンバ

        /// <summary>
        /// These are the Tag values of the line-style list items; selectMarkerStyle and
        /// styleChecked translate between them and the canvas mode names LineMode, FreeMode and
        /// FreeLineMode.
        /// </summary>
        private const string lineButton = "Line", freeButton = "Free", freeLineButton = "FreeLine", eraserButton = "Eraser";

        /// <summary>
        /// -1 means the weight has not been read yet; the constructor's finally replaces any
        /// negative value with 2.
        /// </summary>
        int nowMarkerWeight = -1;
        Html5ContentViewWindow contentViewWindow;

        string nowMarkerStyle;
        string nowMarkerColor;
        /// <summary>
        /// This is the root element of InitializePresentation.MarkerSettings, so SetAttribute calls
        /// in the handlers change that shared document directly.
        /// </summary>
        XmlElement markerSettingData;

        #endregion

        public SettingHtml5MarkerPage(Html5ContentViewWindow ContentViewWindow, string title = "") {
            InitializeComponent();

            contentViewWindow = ContentViewWindow;

            if (!string.IsNullOrEmpty(title)) {
                textBlockTitle.Visibility = Visibility.Visible;
                textBlockTitle.Text = title;
            }

            // If any read throws (no document, or a weight that is not an integer), the fields
            // read before the failure are kept and the finally fills in the rest; weight "abc"
            // keeps the style and color already read and gives weight 2.
            try {
                markerSettingData = InitializePresentation.MarkerSettings.DocumentElement;
                nowMarkerStyle = markerSettingData.GetAttribute("style");
                nowMarkerColor = markerSettingData.GetAttribute("color");
                nowMarkerWeight = int.Parse(markerSettingData.GetAttribute("weight"));
            }
            catch {
                MessageBoxEx.Show(
                    Window.GetWindow(this),
                    "設定の読み込み中にエラーが発生しましたのでDefault設定を読み込みます",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation,
                    MessageBoxResult.Cancel);
            }
            finally {
                // GetAttribute returns an empty string rather than null for a missing attribute,
                // so an absent style or color stays empty here; the select methods map empty
                // values to defaults when matching list items.
                if (nowMarkerStyle == null) {
                    nowMarkerStyle = "LineMode";
                }
                if (nowMarkerColor == null) {
                    nowMarkerColor = "0x000000";
                }
                if (nowMarkerWeight < 0) {
                    nowMarkerWeight = 2;
                }
            }
        }

        /// <summary>
        /// 読み込み完了したら
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e) {
            // The canvas receives the stored settings before the lists are synced. If any of this
            // throws, the method returns before the handlers below are attached, and the lists
            // then have no effect.
            try {
                //マーカー初期設定
                contentViewWindow.CanvasViewWindow.SetMarkerStyle(nowMarkerStyle, nowMarkerColor, nowMarkerWeight);
                contentViewWindow.CanvasViewWindow.SetModeNow("MarkerMode", nowMarkerStyle);

                //元の設定を反映させる
                selectMarkerColor();
                selectMarkerStyle();
                selectMarkerWeight();
            }
            catch {
                MessageBoxEx.Show(Window.GetWindow(this), "マーカーの設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
                return;
            }
            //消しゴム・重さ選択時のイベント
            this.UCEraserMode.listBoxItemEraser.Selected += new RoutedEventHandler(eraserMode);
            this.UCWeightMarkerWeight.listBoxWeight.AddHandler(ListBox.SelectionChangedEvent, new SelectionChangedEventHandler(weightChecked));
            //色選択時のイベント
            this.UCColorMarkerColor.listBoxColor.AddHandler(ListBox.SelectionChangedEvent, new SelectionChangedEventHandler(colorChecked));
            //線種選択時のイベント
            this.UCLineStyleMarkerStyle.listBoxLineStyle.AddHandler(ListBox.SelectionChangedEvent, new SelectionChangedEventHandler(styleChecked));
        }

        /// <summary>
        /// 線種選択
        /// </summary>
        private void selectMarkerStyle() {
            // An unknown style leaves selectedTag empty, so only an item whose Tag is an empty
            // string could be selected.
            if (string.IsNullOrEmpty(nowMarkerStyle)) nowMarkerStyle = "LineMode";

            string selectedTag = "";

            switch (nowMarkerStyle) {
                case "LineMode":
                    selectedTag = lineButton;
                    break;
                case "FreeMode":
                    selectedTag = freeButton;
                    break;
                case "FreeLineMode":
                    selectedTag = freeLineButton;
                    break;
                default:
                    break;
            }

            // The loop stops at the first ListBoxItem with a matching tag; entries that are not
            // ListBoxItems are skipped.
            foreach (UIElement uiElement in UCLineStyleMarkerStyle.listBoxLineStyle.Items) {
                if (uiElement is ListBoxItem) {
                    ListBoxItem listBoxItem = uiElement as ListBoxItem;
                    if (listBoxItem.Tag != null && listBoxItem.Tag.ToString() == selectedTag) {
                        listBoxItem.IsSelected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Tags are compared as exact strings, so "0x000000" does not match "0X000000". This loop
        /// has no break, so every item with a matching tag is marked selected.
        /// </summary>
        private void selectMarkerColor() {
            string markerColor = this.nowMarkerColor;
            if (string.IsNullOrEmpty(markerColor)) markerColor = "0x000000";

            foreach (UIElement uiElement in UCColorMarkerColor.listBoxColor.Items) {
                if (uiElement is ListBoxItem) {
                    ListBoxItem listBoxItem = uiElement as ListBoxItem;
                    if (listBoxItem.Tag != null && listBoxItem.Tag.ToString() == markerColor) {
                        listBoxItem.IsSelected = true;
                    }
                }
            }
        }

        private void selectMarkerWeight() {
            // The weight is matched as its decimal string; weight 2 selects items tagged "2", and,
            // as with color, every matching item is marked.
            string markerWeight = this.nowMarkerWeight.ToString();
            if (string.IsNullOrEmpty(markerWeight)) markerWeight = 2.ToString();

            foreach (UIElement uiElement in UCWeightMarkerWeight.listBoxWeight.Items) {
                if (uiElement is ListBoxItem) {
                    ListBoxItem listBoxItem = uiElement as ListBoxItem;
                    if (listBoxItem.Tag != null && listBoxItem.Tag.ToString() == markerWeight) {
                        listBoxItem.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// 線種を選択
        /// </summary>
        void styleChecked(object sender, SelectionChangedEventArgs e) {
            // The handler is attached as a routed SelectionChanged event, so it acts only when the
            // event's source is a ListBox.
            if (e.Source is ListBox) {
                ListBoxItem listBoxItem = ((ListBox)e.Source).SelectedItem as ListBoxItem;
                if (listBoxItem != null) {
                    // An unrecognized tag falls back to LineMode.
                    switch (listBoxItem.Tag.ToString()) {
                        case lineButton:
                            nowMarkerStyle = "LineMode";
                            break;
                        case freeButton:
                            nowMarkerStyle = "FreeMode";
                            break;
                        case freeLineButton:
                            nowMarkerStyle = "FreeLineMode";
                            break;
                        default:
                            nowMarkerStyle = "LineMode";
                            break;
                    }
                    try {
                        // Choosing a line style deselects the eraser and switches the cursor and
                        // the current mode back to marker mode with the new style.
                        UCEraserMode.listBoxItemEraser.IsSelected = false;
                        contentViewWindow.CanvasViewWindow.SetMarkerStyle(nowMarkerStyle, null, -1);
                        markerSettingData.SetAttribute("style", nowMarkerStyle);

                        this.contentViewWindow.CanvasViewWindow.SetCursor("MarkerMode", null);

                        this.contentViewWindow.CanvasViewWindow.SetModeNow(
                            "MarkerMode",
                            nowMarkerStyle);
                    }
                    catch {
                        MessageBoxEx.Show(Window.GetWindow(this), "線種の設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
                    }
                }
            }
        }

        /// <summary>
        /// 色を選択
        /// </summary>
        void colorChecked(object sender, SelectionChangedEventArgs e) {
            if (e.Source is ListBox) {
                ListBoxItem listBoxItem = ((ListBox)e.Source).SelectedItem as ListBoxItem;
                // SelectedItem is null when the selection is cleared, and the handler then
                // leaves the color as it is.
                if (listBoxItem == null) return;
                // The tag string is passed to the canvas and stored unchanged; a tag of 0xFF0000
                // is written to the color attribute as 0xFF0000, and an empty tag becomes
                // 0x000000.
                nowMarkerColor = listBoxItem.Tag.ToString();
                if (string.IsNullOrEmpty(nowMarkerColor)) nowMarkerColor = "0x000000";
                try {
                    contentViewWindow.CanvasViewWindow.SetMarkerStyle(null, nowMarkerColor, -1);
                    markerSettingData.SetAttribute("color", nowMarkerColor);
                }
                catch {
                    MessageBoxEx.Show(Window.GetWindow(this), "色の設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
                }
            }
        }

        /// <summary>
        /// 太さを選択
        /// </summary>
        void weightChecked(object sender, SelectionChangedEventArgs e) {
            if (e.Source is ListBox) {
                ListBoxItem listBoxItem = ((ListBox)e.Source).SelectedItem as ListBoxItem;
                try {
                    // A cleared selection (null item) or a tag that is not a number throws here
                    // and shows the error message without changing the canvas or the setting; a
                    // negative tag becomes 2.
                    nowMarkerWeight = int.Parse(listBoxItem.Tag.ToString());
                    if (nowMarkerWeight < 0) nowMarkerWeight = 2;
                    contentViewWindow.CanvasViewWindow.SetMarkerStyle(null, null, nowMarkerWeight);
                    markerSettingData.SetAttribute("weight", nowMarkerWeight.ToString());
                }
                catch {
                    MessageBoxEx.Show(Window.GetWindow(this), "太さの設定に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
                }
            }
        }

        /// <summary>
        /// 消しゴムが選択されたとき、線種をはずす
        /// </summary>
        private void eraserMode(object sender, RoutedEventArgs e) {
            // Setting the index to -1 raises SelectionChanged with no selected item, which
            // styleChecked ignores; together with styleChecked deselecting the eraser, this keeps
            // eraser and line style from being selected at once.
            UCLineStyleMarkerStyle.listBoxLineStyle.SelectedIndex = -1;
            UCEraserMode.buttonEraser_Click(sender, e);
        }
    }
}
