/*
 * Sub-toolbar for an HTML5 content window. The constructor gives its panel and its visible and
 * hidden images to the UCHtml5MenuCommonControl base, then adjusts the width, the ruler button and
 * the material tooltip to the subject start type. On Loaded it attaches to the hosting
 * Html5ContentViewWindow, hides the material button when its file is missing, and fills up to
 * three custom tool buttons from the owner's book settings. The click handlers open the comparison
 * popup, the stopwatch, or the tool stored on the clicked custom button.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCSubHtml5Menu.xaml の相互作用ロジック
    /// </summary>
    public partial class UCSubHtml5Menu : UCHtml5MenuCommonControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UCSubHtml5Menu()
            : base()
        {
            this.InitializeComponent();

            // These base-class members are assigned here so the shared menu logic in the base
            // class acts on this control's own elements.
            MenuPanel = stackpanelMenuPanel;
            visualVisibleImage = imageVisualVisible;
            visualHiddenImage = imageVisualHidden;

            // Start types that do not match a case keep the width, ruler button and tooltip
            // defined in XAML.
            switch (Dorlania.CYTETEC.Presentation.InitializePresentation.StartType)
            {
                case ConstMembers.StartType.MathAndScience:
                    this.Width = 130;
                    break;
                case ConstMembers.StartType.Japanese:
                    buttonRuler.Visibility = System.Windows.Visibility.Hidden;
                    buttonMaterial.ToolTip = "資料";
                    this.Width = 105;
                    break;
                case ConstMembers.StartType.English:
                    buttonRuler.Visibility = System.Windows.Visibility.Hidden;
                    buttonMaterial.ToolTip = "指導素材・活動素材";
                    this.Width = 105;
                    break;
                case ConstMembers.StartType.Social:
                    buttonRuler.Visibility = System.Windows.Visibility.Hidden;
                    buttonMaterial.ToolTip = "部品";
                    this.Width = 105;
                    break;
            }

        }

        private void UCHtml5Menu_Loaded(object sender, RoutedEventArgs e)
        {
            // ツールバー
            // OwnerContentViewWindowを取得して１回だけセットされるようにする
            this.SetOwnerContentViewWindow(Window.GetWindow(this) as Dorlania.CYTETEC.Presentation.Html5ContentViewWindow);

            // カスタムメニュー
            // ダイアログではnullになる
            if (OwnerContentViewWindow != null && OwnerContentViewWindow.OpenOwner != null)
            {
                var bookSettingData = OwnerContentViewWindow.OpenOwner.BookSettingData;
                if (bookSettingData != null)
                {
                    // ファイルの存在をチェック
                    if (!File.Exists(bookSettingData.MaterialFilePath))
                    {
                        // Hidden rather than Collapsed, so the button keeps its slot in the
                        // toolbar layout.
                        buttonMaterial.Visibility = System.Windows.Visibility.Hidden;
                    }

                    //カスタムツールがない際はボタンを非表示にする
                    int count = 0;
                    // The two arrays are paired by index, so slot n receives both its button and
                    // its icon.
                    Button[] customButtons = { buttonCustom1, buttonCustom2, buttonCustom3 };
                    Image[] customImages = { imageCustom1, imageCustom2, imageCustom3 };
                    foreach (var o in OwnerContentViewWindow.OpenOwner.BookSettingData.Tools)
                    {
                        // Stops once all three slots are filled; any later tools are ignored.
                        if (count == 3) { break; }
                        // A tool whose name equals this window's title is skipped without using a
                        // slot. Example: tools A, B, C and D in a window titled B fill the slots
                        // with A, C and D.
                        if (OwnerContentViewWindow.Title != o.ToolName)
                        {
                            customButtons[count].Visibility = System.Windows.Visibility.Visible;
                            // Tag and ToolTip carry the path and name that buttonCustom_Click
                            // reads back later.
                            customButtons[count].Tag = o.ToolPath;
                            customButtons[count].ToolTip = o.ToolName;
                            // The icon name becomes a relative URI into the Images folder; for
                            // example, Icon "ruler" gives /Images/ruler.png.
                            customImages[count].Source = new BitmapImage(new Uri("/Images/" + o.Icon + ".png", System.UriKind.Relative));
                            count++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 比較ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonComparison_Click(object sender, RoutedEventArgs e)
        {
            popupClassList.IsOpen = true;
        }

        /// <summary>
        /// ストップウォッチ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void buttonStopWatchTimer_Click(object sender, RoutedEventArgs e)
        {
            // Depends on OwnerContentViewWindow having been set in UCHtml5Menu_Loaded; the
            // stopwatch receives the content window's owner.
            Dorlania.CYTETEC.Presentation.Classes.GlobalMethod.ShorStopWatchWindow(this.OwnerContentViewWindow.OpenOwner);
        }

        /// <summary>
        /// カスタムツールクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void buttonCustom_Click(object sender, RoutedEventArgs e)
        {
            //開始品以外のものを起動
            string path = ((Button)sender).Tag.ToString();
            // Both values were placed on the button by UCHtml5Menu_Loaded; an empty path means
            // there is no tool to open, and the click does nothing.
            string toolName = ((Button)sender).ToolTip.ToString();
            if (!string.IsNullOrEmpty(path))
            {
                try
                {
                    // The tool's name is passed along with the owner window and its book settings.
                    Dorlania.CYTETEC.Presentation.Common.IO.Open.OpenFile(path, this.OwnerContentViewWindow.OpenOwner, OwnerContentViewWindow.OpenOwner.BookSettingData, true, false, true, toolName);
                }
                catch
                {
                    // Any failure while opening the tool is shown in a message box owned by the
                    // owner window instead of propagating.
                    Dorlania.CYTETEC.Presentation.Classes.MessageBoxEx.Show(this.OwnerContentViewWindow.OpenOwner, "カスタム機能の読み込みに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
                }
            }
        }
    }
}
