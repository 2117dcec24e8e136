/*
 * Provides the base for the presentation menus and turns their button clicks into calls on the
 * hosting PresenTemplateWindow held in OwnerWindow. OwnerWindow can be assigned from outside; if
 * it is still null when the control loads, it is taken from the hosting window, and most handlers
 * skip their work while it is null. Besides forwarding drawing modes, zoom and view commands, the
 * class looks up named child controls with FindName, so a derived XAML menu may omit any of them.
 * It also swaps read-only button styles into its resources and fills the other-class list from
 * classlist.xml. It opens print-list entries through Common.IO.Open.OpenFile and edit files
 * through Process.Start, and derived menus override the virtual hooks for zoom state, copy mode,
 * text view and menu settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml;
using Dorlania.CYTETEC.Presentation.Classes;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// プレゼン用メニュー（UCMainMenu / UCSubMenu / UCSubEngMenu / UCSubSocialMenu）の基底クラスです。
    /// 各ボタンは親ウィンドウ（OwnerWindow）の機能を呼び出します。
    /// </summary>
    public class UCMenuControl : UserControl
    {
        #region フィールド
        /// <summary>
        /// メニューを配置しているウィンドウ
        /// </summary>
        public PresenTemplateWindow OwnerWindow;

        /// <summary>
        /// ツールボタンを格納しているパネル
        /// </summary>
        public StackPanel MenuPanel;

        /// <summary>
        /// 書き込み表示中のアイコン
        /// </summary>
        protected Image visualVisibleImage;

        /// <summary>
        /// 書き込み非表示中のアイコン
        /// </summary>
        protected Image visualHiddenImage;

        /// <summary>
        /// リンク編集モードのラジオボタン
        /// </summary>
        public RadioButton LinkEditMode;

        /// <summary>
        /// 編集ボタン
        /// </summary>
        public Button ButtonEdit;

        /// <summary>
        /// 書き込みの表示状態
        /// </summary>
        public bool VisualVisible = true;

        /// <summary>
        /// 編集用ファイルの一覧
        /// </summary>
        public List<EditFileInformation> DocumentInformations;

        /// <summary>
        /// 編集ボタンで開くファイルのパス
        /// </summary>
        public string DocumentPath;

        /// <summary>
        /// 編集用ファイルを開いたかどうか
        /// </summary>
        public bool IsEditedFlg;

        /// <summary>
        /// 文字サイズ・行間・表示切替ボタンの動作（テキスト表示ウィンドウが設定する）
        /// </summary>
        public EventHandler TextSizeUp;
        /// <summary>
        /// None of these delegates is invoked in this class. Each stays null until assigned from
        /// outside, so code that invokes one has to check it for null first.
        /// </summary>
        public EventHandler TextSizeDown;
        public EventHandler TextLeadingUp;
        public EventHandler TextLeadingDown;
        public EventHandler English;
        public EventHandler Japanese;
        public EventHandler Kunten;
        public EventHandler Translation;
        public EventHandler SpelledOut;
        #endregion

        #region プロパティ
        /// <summary>
        /// 他クラスの一覧（GetClassList で設定）
        /// </summary>
        public ListBox ListBoxClassListData { get; private set; }

        /// <summary>
        /// 他クラスの一覧を表示するポップアップ（GetClassList で設定）
        /// </summary>
        public Popup PopupClassListData { get; private set; }
        #endregion

        /// <summary>
        /// Owner lookup waits for Loaded because the control is not yet inside a window while it is
        /// being constructed, so Window.GetWindow would return null here.
        /// </summary>
        public UCMenuControl()
        {
            this.Loaded += new RoutedEventHandler(this.menuControl_Loaded);
        }

        private void menuControl_Loaded(object sender, RoutedEventArgs e)
        {
            // An owner assigned from outside before loading takes precedence; the fallback cast
            // gives null when the host is not a PresenTemplateWindow.
            if (this.OwnerWindow == null)
            {
                this.OwnerWindow = Window.GetWindow(this) as PresenTemplateWindow;
            }

            // 印刷データの一覧（UCMainMenu）は開くたびに表示中の書籍の一覧にする
            var popupPrintList = this.FindName("popupPrintList") as Popup;
            // Only menus whose XAML declares popupPrintList get this hook; for the others,
            // FindName returns null and nothing is attached.
            if (popupPrintList != null)
            {
                // WPF can raise Loaded more than once, for example when the control is re-added to
                // the visual tree. Removing the handler before adding it keeps exactly one
                // subscription, so the list is rebuilt once per opening.
                popupPrintList.Opened -= this.popupPrintList_Opened;
                popupPrintList.Opened += this.popupPrintList_Opened;
            }
        }

        private void popupPrintList_Opened(object sender, EventArgs e)
        {
            var treeViewPrintParts = this.FindName("treeViewPrintParts") as TreeView;
            if (treeViewPrintParts != null && this.OwnerWindow != null && this.OwnerWindow.BookSettingData != null
                && this.OwnerWindow.BookSettingData.OpenDataCollection != null)
            {
                // The list is rebuilt on every opening, so the tree reflects the book's current
                // open data. Entries whose IsExist is false are left out, and ToList takes a
                // snapshot of the filtered items.
                treeViewPrintParts.ItemsSource = this.OwnerWindow.BookSettingData.OpenDataCollection.Where(data => data.IsExist).ToList();
            }
        }

        #region 派生先で実装するメソッド
        /// <summary>
        /// ズームボタンの有効状態を設定します。
        /// </summary>
        public virtual void ZoomCheck(bool zoomInBottunEnable, bool zoomOutBottunEnable)
        {
        }

        /// <summary>
        /// コピーモードかどうか
        /// </summary>
        public virtual bool IsCopyMode()
        {
            // Base default: menus that do not override this report that they are never in copy
            // mode.
            return false;
        }

        /// <summary>
        /// テキスト表示用のメニューに切り替えます。
        /// </summary>
        public virtual void TextViewMode()
        {
        }

        /// <summary>
        /// テキスト表示の初期設定を反映します。
        /// </summary>
        public virtual void LoadTextViewSetting()
        {
        }

        /// <summary>
        /// メニューの設定を書き込みます。
        /// </summary>
        public virtual bool setMenuInfo(XmlDocument targetDocument)
        {
            // By default, menus without settings report success without touching the document;
            // loadMenuInfo below behaves the same way.
            return true;
        }

        /// <summary>
        /// メニューの設定を読み込みます。
        /// </summary>
        public virtual bool loadMenuInfo(XmlDocument targetDocument)
        {
            return true;
        }

        /// <summary>
        /// 印刷データ一覧の項目が押された時、そのファイルを開きます。
        /// </summary>
        protected virtual void printList_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var item = sender as TreeViewItem;
            // Only TreeViewItem senders are handled, and only while an owner window exists; any
            // other press is left unhandled and continues normally.
            if (item == null || this.OwnerWindow == null)
            {
                return;
            }
            var openData = item.DataContext as DataInformation.OpenData;
            if (openData == null)
            {
                return;
            }
            // The event is marked handled before the existence check, so the item does not process
            // this press further even if the file turns out to be missing.
            e.Handled = true;
            // The path is resolved two folders above the executable folder. For example, ExePath
            // C:\App\bin\x86 with Directory data and FileName a.pdf gives
            // C:\App\bin\x86\../../data\a.pdf, which the file system resolves to
            // C:\App\data\a.pdf. If Directory is an absolute path, Path.Combine discards the
            // earlier parts.
            string filePath = System.IO.Path.Combine(InitializePresentation.ExePath, "../../", openData.Directory, openData.FileName);
            if (!File.Exists(filePath))
            {
                MessageBoxEx.Show(this.OwnerWindow, "ファイルが見つからないか、アプリケーションを起動できませんでした。", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            Common.IO.Open.OpenFile(filePath, this.OwnerWindow, this.OwnerWindow.BookSettingData, false);
        }
        #endregion

        #region メニュー操作
        /// <summary>
        /// 書き込みの表示・非表示アイコンを切り替えます。
        /// </summary>
        public void ChangeVisualVisubleIcon(bool isVisible)
        {
            this.VisualVisible = isVisible;
            if (this.visualVisibleImage != null && this.visualHiddenImage != null)
            {
                this.visualVisibleImage.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
                this.visualHiddenImage.Visibility = isVisible ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// 白地・黒地のアイコンを切り替えます。
        /// </summary>
        public void ChangeColoModeIcon(bool isBlack)
        {
            // Exactly one of the two icons ends up visible. Any icon that the derived XAML lacks
            // is skipped by VisibleControlFromName.
            this.VisibleControlFromName("imageColorModeWhite", isBlack ? Visibility.Collapsed : Visibility.Visible);
            this.VisibleControlFromName("imageColorModeBlack", isBlack ? Visibility.Visible : Visibility.Collapsed);
        }

        /// <summary>
        /// 名前で指定したコントロールの有効状態を設定します。
        /// </summary>
        public void EnableControlFromName(string name, bool isEnabled)
        {
            // FindName searches this control's XAML namescope, so the name must be declared in the
            // derived menu's markup. Unknown names and objects that are not UIElements are
            // silently ignored; VisibleControlFromName below follows the same rule.
            var element = this.FindName(name) as UIElement;
            if (element != null)
            {
                element.IsEnabled = isEnabled;
            }
        }

        /// <summary>
        /// 名前で指定したコントロールの表示状態を設定します。
        /// </summary>
        public void VisibleControlFromName(string name, Visibility visibility)
        {
            var element = this.FindName(name) as UIElement;
            if (element != null)
            {
                element.Visibility = visibility;
            }
        }

        /// <summary>
        /// 読込専用の表示に切り替えます。
        /// </summary>
        public void ReadOnlyMode(bool isReadOnly = true)
        {
            SetReadOnlyStyles(this, isReadOnly);
        }

        /// <summary>
        /// 指定した要素の中のボタンを読込専用のスタイルにします（falseの場合は元に戻します）。
        /// </summary>
        internal static void SetReadOnlyStyles(FrameworkElement element, bool isReadOnly)
        {
            // Each button kind is restyled through its own implicit style. Button, ToggleButton
            // and RepeatButton are separate types, so all three must be registered for every
            // button inside the element to change.
            setReadOnlyStyle(element, typeof(Button), "ReadOnlyButtonStyle", isReadOnly);
            setReadOnlyStyle(element, typeof(ToggleButton), "ReadOnlyToggleButtonStyle", isReadOnly);
            setReadOnlyStyle(element, typeof(RepeatButton), "ReadOnlyRepeatButtonStyle", isReadOnly);
        }

        private static void setReadOnlyStyle(FrameworkElement element, Type targetType, string styleKey, bool isReadOnly)
        {
            // An implicit style is keyed by its target Type in Resources. Removing any existing
            // entry first restores the default look when isReadOnly is false, and it also avoids
            // the duplicate-key exception that Add would throw on a second call with true.
            if (element.Resources.Contains(targetType))
            {
                element.Resources.Remove(targetType);
            }
            if (isReadOnly)
            {
                // TryFindResource also searches parent and application resources and returns null
                // instead of throwing, so a missing style key just leaves the default look.
                var style = element.TryFindResource(styleKey) as Style;
                if (style != null)
                {
                    element.Resources.Add(targetType, style);
                }
            }
        }

        /// <summary>
        /// 選択中のクラス以外のクラス一覧を、他クラス表示用のリストに設定します。
        /// </summary>
        public void GetClassList(string selectClassName)
        {
            // Both properties are cleared first, so they are non-null only after a successful load
            // that leaves at least one other class. Callers can test them for null to know whether
            // the list is usable.
            this.ListBoxClassListData = null;
            this.PopupClassListData = null;

            var listBox = this.FindName("listBoxClassList") as ListBox;
            var popup = this.FindName("popupClassList") as Popup;
            if (listBox == null || popup == null)
            {
                return;
            }
            // A null or empty path from CombinePath leaves both properties null.
            string classListPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, InitializePresentation.DataSavePath, "classlist.xml");
            if (string.IsNullOrEmpty(classListPath))
            {
                return;
            }
            try
            {
                var classListDocument = new XmlDocument();
                classListDocument.Load(classListPath);
                // Only class elements whose name attribute differs from selectClassName are kept.
                // For example, with classes A, B and C and selectClassName B, the list holds A and
                // C; if nothing remains, the method returns with both properties null.
                var otherClasses = classListDocument.SelectNodes("/presentation/classes/class").OfType<XmlElement>()
                    .Where(element => element.GetAttribute("name") != selectClassName).ToList();
                if (otherClasses.Count == 0)
                {
                    return;
                }
                // For XmlElement items, WPF treats DisplayMemberPath as XPath, so @name makes each
                // row show the class's name attribute.
                listBox.DisplayMemberPath = "@name";
                listBox.ItemsSource = otherClasses;
            }
            catch
            {
                return;
            }
            // These lines run only once the list has been filled, so non-null properties mean the
            // popup has items to show.
            this.ListBoxClassListData = listBox;
            this.PopupClassListData = popup;
        }

        /// <summary>
        /// リンク作成モードにします。
        /// </summary>
        public void SetLinkCreateMode()
        {
            var radioButton = this.FindName("radioButtonCreateMode") as RadioButton;
            if (radioButton != null)
            {
                // Setting IsChecked raises the Checked event just as a user click would.
                radioButton.IsChecked = true;
            }
        }

        /// <summary>
        /// 親ウィンドウの書き込みモードを実行します。
        /// </summary>
        private void executeFunction(string mode)
        {
            if (this.OwnerWindow != null)
            {
                // Mode strings are passed to the owner unchanged; nothing happens while there is
                // no owner.
                this.OwnerWindow.ExecuteFunction(mode);
            }
        }
        #endregion

        #region ボタンイベント
        protected void buttonChangeBook_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow != null)
            {
                this.OwnerWindow.ChangeBook();
            }
        }

        protected void buttonOpenFile_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow != null)
            {
                this.OwnerWindow.OpenFile();
            }
        }

        protected void buttonPrintOut_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow != null && this.OwnerWindow.FlashControl != null)
            {
                // PrintOut is called by name on the Flash control, and the click does nothing when
                // the window has no Flash control.
                this.OwnerWindow.FlashControl.CallFunction("PrintOut");
            }
        }

        protected void buttonPen_Click(object sender, RoutedEventArgs e)
        {
            this.executeFunction("PenMode");
        }

        protected void buttonMarker_Click(object sender, RoutedEventArgs e)
        {
            this.executeFunction("MarkerMode");
        }

        protected void buttonEraser_Click(object sender, RoutedEventArgs e)
        {
            this.executeFunction("EraserMode");
        }

        protected void buttonStamp_Click(object sender, RoutedEventArgs e)
        {
            this.executeFunction("StampMode");
        }

        protected void buttonRuler_Click(object sender, RoutedEventArgs e)
        {
            this.executeFunction("StationeryMode");
        }

        protected void buttonBlind_Click(object sender, RoutedEventArgs e)
        {
            this.executeFunction("BlindMode");
        }

        protected void buttonStopWatchTimer_Click(object sender, RoutedEventArgs e)
        {
            // The owner is passed as it is, without the null check the other handlers make.
            GlobalMethod.ShorStopWatchWindow(this.OwnerWindow);
        }

        protected void buttonNote_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow != null)
            {
                this.OwnerWindow.OpenNote();
            }
        }

        protected void buttonMaterial_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow != null)
            {
                this.OwnerWindow.OpenMaterial();
            }
        }

        protected void buttonMyCollection_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow == null)
            {
                return;
            }
            // 既に開いている場合は前面に出す
            foreach (Window window in this.OwnerWindow.OwnedWindows)
            {
                if (window is MyCollectionWindow)
                {
                    window.Activate();
                    return;
                }
            }
            // The collection opens read-only only when the book setting's ReadOnly compares equal
            // to true.
            var myCollectionWindow = new MyCollectionWindow(this.OwnerWindow.BookSettingData, this.OwnerWindow.BookSettingData.ReadOnly == true);
            myCollectionWindow.Owner = this.OwnerWindow;
            myCollectionWindow.Show();
        }

        protected void buttonAddMyCollection_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow == null)
            {
                return;
            }
            // Each value starts empty, except the title, which starts as the window title. Each
            // value is then filled only by the matching window type. The checks are independent,
            // so a window of several of these types gets every matching field set, and
            // OriginalBoardWindow's LoadSourceFilePath replaces ContentsPath because it is checked
            // later.
            string contentData = "";
            string contentName = "";
            string contentTitle = this.OwnerWindow.Title;
            string coordinates = "";
            var contentsWindow = this.OwnerWindow as BaseContentsWindow;
            if (contentsWindow != null)
            {
                contentData = contentsWindow.ContentsPath;
                contentTitle = contentsWindow.FirstTitle;
            }
            var flashContentsWindow = this.OwnerWindow as FlashContentsWindow;
            if (flashContentsWindow != null)
            {
                contentName = flashContentsWindow.ContentsName;
            }
            var maskContentsWindow = this.OwnerWindow as MaskContentsWindow;
            if (maskContentsWindow != null)
            {
                coordinates = maskContentsWindow.MaskCoordinates;
            }
            var originalBoardWindow = this.OwnerWindow as OriginalBoardWindow;
            if (originalBoardWindow != null)
            {
                contentData = originalBoardWindow.LoadSourceFilePath;
            }

            // 関連ページは書籍ウィンドウで表示中のページ
            int pageNo = 0;
            var presenWindow = this.OwnerWindow.OpenOwner as PresenWindow;
            if (presenWindow != null)
            {
                pageNo = presenWindow.NowPage;
            }
            var myCollectionAddWindow = new MyCollectionAddWindow(this.OwnerWindow.BookSettingData, pageNo, contentData, contentName, contentTitle, coordinates);
            myCollectionAddWindow.Owner = this.OwnerWindow;
            myCollectionAddWindow.Show();
        }

        protected void buttonCustom_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (this.OwnerWindow == null || button == null || button.Tag == null)
            {
                return;
            }
            // The text of Tag becomes the first argument and the tooltip text the second, or an
            // empty string when no tooltip is set; buttons without a Tag are ignored.
            this.OwnerWindow.OpenCustomTool(button.Tag.ToString(), button.ToolTip != null ? button.ToolTip.ToString() : "");
        }

        protected void buttonOption_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow == null)
            {
                return;
            }
            var optionWindow = new OptionWindow(this.OwnerWindow.BookSettingData);
            optionWindow.Owner = this.OwnerWindow;
            // オプション画面が閉じる時に有効に戻る
            this.OwnerWindow.IsEnabled = false;
            optionWindow.Show();
        }

        protected void buttonEdit_Click(object sender, RoutedEventArgs e)
        {
            // A non-empty DocumentPath takes precedence over the list. Only when it is null or
            // empty does the button show the popup filled with DocumentInformations, and nothing
            // happens if that list is null or empty.
            if (!string.IsNullOrEmpty(this.DocumentPath))
            {
                this.openEditFile(this.DocumentPath);
                return;
            }
            var popup = this.FindName("pupupEdit") as Popup;
            if (popup != null && this.DocumentInformations != null && this.DocumentInformations.Count > 0)
            {
                ((ListBox)this.FindName("listBoxEditFileList")).ItemsSource = this.DocumentInformations;
                popup.IsOpen = true;
            }
        }

        protected void listBoxEditFileList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var listBox = sender as ListBox;
            if (listBox == null)
            {
                return;
            }
            var information = listBox.SelectedItem as EditFileInformation;
            var popup = this.FindName("pupupEdit") as Popup;
            if (popup != null)
            {
                popup.IsOpen = false;
            }
            // Clearing the selection lets the same entry be picked again later. It also raises
            // SelectionChanged once more with no selected item; that second call only closes the
            // popup again, and the null check below ignores it.
            listBox.SelectedIndex = -1;
            if (information != null)
            {
                this.openEditFile(information.FilePath);
            }
        }

        /// <summary>
        /// 編集用ファイルを関連付けられたアプリケーションで開きます。
        /// </summary>
        private void openEditFile(string filePath)
        {
            // The existence check gives a specific message for a missing file; a failure of
            // Process.Start gets a separate message.
            if (!File.Exists(filePath))
            {
                MessageBoxEx.Show(this.OwnerWindow, "ファイルが見つからないか、アプリケーションを起動できませんでした。", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            try
            {
                // The file path alone is given to Process.Start, so the file opens in whatever
                // application is associated with its type.
                Process.Start(new ProcessStartInfo() { FileName = filePath });
                // IsEditedFlg is set only after a successful start and is never reset in this
                // class.
                this.IsEditedFlg = true;
            }
            catch
            {
                MessageBoxEx.Show(this.OwnerWindow, "アプリケーションを起動できないか、お使いのパソコンでは開くことができないファイルです。", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        protected void buttonUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow != null)
            {
                // The original sender and event args are forwarded to the owner's own handler.
                this.OwnerWindow.Update_Click(sender, e);
            }
        }

        protected void buttonZoomIn_Click(object sender, RoutedEventArgs e)
        {
            // The zoom and view buttons act through FlashTool; when the window has none, they do
            // nothing.
            if (this.OwnerWindow != null && this.OwnerWindow.FlashTool != null)
            {
                this.OwnerWindow.FlashTool.ZoomIn();
            }
        }

        protected void buttonZoomOut_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow != null && this.OwnerWindow.FlashTool != null)
            {
                this.OwnerWindow.FlashTool.ZoomOut();
            }
        }

        protected void buttonZoomInPart_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow != null && this.OwnerWindow.FlashTool != null)
            {
                this.OwnerWindow.FlashTool.ZoomInPart();
            }
        }

        protected void buttonSelect_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow != null && this.OwnerWindow.FlashTool != null)
            {
                this.OwnerWindow.FlashTool.Select();
            }
        }

        protected void buttonGrab_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow != null && this.OwnerWindow.FlashTool != null)
            {
                this.OwnerWindow.FlashTool.Grab();
            }
        }

        protected void buttonZoomDefault_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow != null && this.OwnerWindow.FlashTool != null)
            {
                this.OwnerWindow.FlashTool.ZoomDefault();
            }
        }

        protected void buttonVisual_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow != null && this.OwnerWindow.FlashTool != null)
            {
                this.OwnerWindow.FlashTool.Visual();
            }
        }

        protected void buttonColorMode_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow != null)
            {
                // The requested mode is the inverse of the current one. The icon is then set from
                // the window's resulting IsBlackColorMode, not from the requested value, so it
                // follows the state the window actually ended up in.
                this.OwnerWindow.ChangeColorMode(!this.OwnerWindow.IsBlackColorMode);
                this.ChangeColoModeIcon(this.OwnerWindow.IsBlackColorMode);
            }
        }

        protected void buttonKind_Click(object sender, RoutedEventArgs e)
        {
            // Only a NoteWindow owner reacts, and the sender and args are passed on unchanged so
            // it can tell which button was pressed.
            var noteWindow = this.OwnerWindow as NoteWindow;
            if (noteWindow != null)
            {
                noteWindow.SetNoteMode(sender, e);
            }
        }

        protected void buttonSide_Click(object sender, RoutedEventArgs e)
        {
            if (this.OwnerWindow != null)
            {
                this.OwnerWindow.Side();
            }
        }

        /// <summary>
        /// リンクモードの切り替え（Flashへリンクの動作モードを通知）
        /// </summary>
        protected void radioButtonMode_Checked(object sender, RoutedEventArgs e)
        {
            // OriginalSource is used because Checked is a bubbling routed event, so a single
            // handler receives the event from whichever radio button inside the menu was checked.
            var radioButton = e.OriginalSource as RadioButton;
            if (radioButton == null || this.OwnerWindow == null || this.OwnerWindow.FlashControl == null)
            {
                return;
            }
            int mode;
            switch (radioButton.Name)
            {
                case "radioButtonCreateMode":
                    // Button names map to fixed values: create gives 1, edit and copy both give 3,
                    // check gives 4 and polygon gives 5. Any other radio button returns without
                    // calling Flash.
                    mode = 1;
                    break;
                case "radioButtonEditMode":
                case "radioButtonCopyMode":
                    mode = 3;
                    break;
                case "radioButtonCheckMode":
                    mode = 4;
                    break;
                case "radioButtonCreatePolygonMode":
                    mode = 5;
                    break;
                default:
                    return;
            }
            // CheckLinkData is called by name on the Flash control with the chosen value.
            this.OwnerWindow.FlashControl.CallFunction("CheckLinkData", mode);
        }
        #endregion
    }
}
