/*
 * Pen settings page that reads pen style, colour and weight from the shared pen settings XML,
 * applies them to the owner window's canvas and mirrors them in three list boxes. The constructor
 * reads the values and fills in defaults. Page_Loaded sends them to the canvas, selects the
 * matching list items, and only then hooks up the selection handlers. Each handler changes one
 * value, sends it to the canvas and writes it back into the same XML element. Choosing the eraser
 * clears the line style selection, and choosing a line style deselects the eraser.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using Dorlania.CYTETEC.Presentation.Classes;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// SettingHtml5PenPage.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingHtml5PenPage : SettingPage
    {
        private Html5ContentViewWindow contentViewWindow;

        private string nowPenStyle;
        private string nowPenColor;
        /// <summary>
        /// -1 marks a weight not yet read; a negative value is replaced with 2.
        /// </summary>
        private int nowPenWeight = -1;

        /// <summary>
        /// Root element of InitializePresentation.PenSettings itself, so the handlers' SetAttribute
        /// calls change that shared document directly.
        /// </summary>
        private XmlElement penSettingData;

        /// <summary>
        /// Tag texts of the line style items; selectPenStyle and styleChecked translate them to and
        /// from the mode names LineMode, FreeMode and FreeLineMode.
        /// </summary>
        private const string lineButton = "Line";
        private const string freeButton = "Free";
        private const string freeLineButton = "FreeLine";
        private const string eraserButton = "Eraser";

        public SettingHtml5PenPage(Html5ContentViewWindow ContentViewWindow, string Title = "")
        {
            InitializeComponent();

            contentViewWindow = ContentViewWindow;

            if (!string.IsNullOrEmpty(Title))
            {
                textBlockTitle.Visibility = Visibility.Visible;
                textBlockTitle.Text = Title;
            }

            try
            {
                penSettingData = InitializePresentation.PenSettings.DocumentElement;

                nowPenStyle = penSettingData.GetAttribute("style");
                nowPenColor = penSettingData.GetAttribute("color");
                // If a read throws, the fields after it keep their initial values. For example, a
                // weight of "abc" fails in int.Parse, the message is shown, and the finally block
                // sets the weight to 2.
                nowPenWeight = int.Parse(penSettingData.GetAttribute("weight"));
            }
            catch
            {
                MessageBoxEx.Show(Window.GetWindow(this), "設定の読み込み中にエラーが発生しましたのでDefault設定を読み込みます",
                   MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");
            }
            finally
            {
                // GetAttribute returns an empty string for a missing attribute, so these null
                // checks apply when reading failed before the assignment.
                if (nowPenStyle == null)
                {
                    nowPenStyle = "LineMode";
                }
                if (nowPenColor == null)
                {
                    nowPenColor = "0x000000";
                }
                if (nowPenWeight < 0)
                {
                    nowPenWeight = 2;
                }
            }
        }

        /// <summary>
        /// List items are selected before the handlers are attached, so these initial selections do
        /// not run the handlers and write back to the canvas and XML. If applying the settings
        /// throws, the method returns before any handler is attached.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                contentViewWindow.CanvasViewWindow.SetPenStyle(nowPenStyle, nowPenColor, nowPenWeight);
                contentViewWindow.CanvasViewWindow.SetModeNow("PenMode", nowPenStyle);
                selectPenStyle();
                selectPenColor();
                selectPenWeight();
            }
            catch
            {
                MessageBoxEx.Show(Window.GetWindow(this), "ペンの設定に失敗しました。",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");
                return;
            }
            UCEraserMode.listBoxItemEraser.Selected += new RoutedEventHandler(eraserMode);
            UCWeightPenWeight.listBoxWeight.SelectionChanged += new SelectionChangedEventHandler(weightChecked);
            // Handlers on the routed SelectionChanged event check e.Source, so only events raised
            // by a ListBox are acted on.
            UCColorPenColor.listBoxColor.AddHandler(ListBox.SelectionChangedEvent, new SelectionChangedEventHandler(colorChecked));
            UCLineStylePenStyle.listBoxLineStyle.AddHandler(ListBox.SelectionChangedEvent, new SelectionChangedEventHandler(styleChecked));
        }

        private void selectPenStyle()
        {
            if (string.IsNullOrEmpty(nowPenStyle))
            {
                nowPenStyle = "LineMode";
            }

            string selectStyle = "";
            // An unrecognised mode leaves selectStyle empty, and then only an item whose tag text
            // is empty would match.
            switch (nowPenStyle)
            {
                case "LineMode":
                    selectStyle = lineButton;
                    break;
                case "FreeMode":
                    selectStyle = freeButton;
                    break;
                case "FreeLineMode":
                    selectStyle = freeLineButton;
                    break;
            }

            foreach (UIElement item in UCLineStylePenStyle.listBoxLineStyle.Items)
            {
                if (item is ListBoxItem)
                {
                    ListBoxItem lbItem = item as ListBoxItem;
                    if (lbItem.Tag != null && lbItem.Tag.ToString() == selectStyle)
                    {
                        lbItem.IsSelected = true;
                        break;
                    }
                }
            }
        }
        private void selectPenColor()
        {
            string selectColor = nowPenColor;
            if (string.IsNullOrEmpty(selectColor))
            {
                selectColor = "0x000000";
            }

            // Exact text match against the colour, such as "0x000000"; there is no break, so every
            // matching item is set selected.
            foreach (UIElement item in UCColorPenColor.listBoxColor.Items)
            {
                if (item is ListBoxItem)
                {
                    ListBoxItem lbItem = item as ListBoxItem;
                    if (lbItem.Tag != null && lbItem.Tag.ToString() == selectColor)
                    {
                        lbItem.IsSelected = true;
                    }
                }
            }
        }
        private void selectPenWeight()
        {
            // The item tag is compared with the weight's decimal text, so a weight of 2 matches an
            // item tagged "2".
            string selectWeight = nowPenWeight.ToString();
            if (string.IsNullOrEmpty(selectWeight))
            {
                selectWeight = 2.ToString();
            }

            foreach (UIElement item in UCWeightPenWeight.listBoxWeight.Items)
            {
                if (item is ListBoxItem)
                {
                    ListBoxItem lbItem = item as ListBoxItem;
                    if (lbItem.Tag != null && lbItem.Tag.ToString() == selectWeight)
                    {
                        lbItem.IsSelected = true;
                    }
                }
            }
        }
        private void styleChecked(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source is ListBox)
            {
                // SelectedItem is null when the selection is cleared, as eraserMode does with
                // SelectedIndex -1; that case changes nothing.
                ListBoxItem item = ((ListBox)e.Source).SelectedItem as ListBoxItem;
                if (item != null)
                {
                    // Maps the item tag back to a mode name; any other tag falls back to LineMode.
                    switch (item.Tag.ToString())
                    {
                        case lineButton:
                            nowPenStyle = "LineMode";
                            break;
                        case freeButton:
                            nowPenStyle = "FreeMode";
                            break;
                        case freeLineButton:
                            nowPenStyle = "FreeLineMode";
                            break;
                        default:
                            nowPenStyle = "LineMode"; ;
                            break;
                    }
                    try
                    {
                        // すべてのフォーカスを解除する
                        UCEraserMode.listBoxItemEraser.IsSelected = false;

                        // Sends only the new style to the canvas, stores it in the shared XML,
                        // then puts the canvas into pen mode with this style.
                        contentViewWindow.CanvasViewWindow.SetPenStyle(nowPenStyle, null, -1);
                        penSettingData.SetAttribute("style", nowPenStyle);

                        // カーソルを変更する
                        contentViewWindow.CanvasViewWindow.SetCursor("PenMode", null);
                        contentViewWindow.CanvasViewWindow.SetModeNow("PenMode", nowPenStyle);
                    }
                    catch
                    {
                        MessageBoxEx.Show(Window.GetWindow(this), "線種の設定に失敗しました。",
                            MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");
                    }
                }
            }
        }
        private void colorChecked(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source is ListBox)
            {
                ListBoxItem item = ((ListBox)e.Source).SelectedItem as ListBoxItem;
                // If nothing is selected, item is null and there is nothing to apply.
                if (item == null)
                {
                    return;
                }
                nowPenColor = item.Tag.ToString();
                // An item whose tag text is empty falls back to black, "0x000000".
                if (string.IsNullOrEmpty(nowPenColor))
                {
                    nowPenColor = "0x000000";
                }
                try
                {
                    contentViewWindow.CanvasViewWindow.SetPenStyle(null, nowPenColor, -1);
                    penSettingData.SetAttribute("color", nowPenColor);
                }
                catch
                {
                    MessageBoxEx.Show(Window.GetWindow(this), "色の設定に失敗しました。",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");
                }
            }
        }
        private void weightChecked(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source is ListBox)
            {
                ListBoxItem item = ((ListBox)e.Source).SelectedItem as ListBoxItem;
                // The parse is inside the try, so a null item or a non-numeric tag ends in the
                // error message rather than an unhandled exception.
                try
                {
                    nowPenWeight = int.Parse(item.Tag.ToString());
                    if (nowPenWeight < 0)
                    {
                        nowPenWeight = 2;
                    }
                    // Example: a tag of "5" sets the canvas weight to 5 and writes "5" to the
                    // weight attribute.
                    contentViewWindow.CanvasViewWindow.SetPenStyle(null, null, nowPenWeight);
                    penSettingData.SetAttribute("weight", nowPenWeight.ToString());
                }
                catch
                {
                    MessageBoxEx.Show(Window.GetWindow(this), "太さの設定に失敗しました。",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");
                }
            }
        }
        /// <summary>
        /// Runs when the eraser item becomes selected. Clearing the line style selection lets
        /// styleChecked see no selected item and change nothing, and the event is then passed to
        /// the eraser control's click handler.
        /// </summary>
        private void eraserMode(object sender, RoutedEventArgs e)
        {
            UCLineStylePenStyle.listBoxLineStyle.SelectedIndex = -1;
            UCEraserMode.buttonEraser_Click(sender, e);
        }

        /// <summary>
        /// Empty handlers; mouse movement and release over the page take no action here.
        /// </summary>
        private void SettingPage_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void SettingPage_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
