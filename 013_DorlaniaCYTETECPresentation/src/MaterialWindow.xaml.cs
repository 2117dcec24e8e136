/*
 * Lists a book's supplementary materials, previews the selected one and opens it in a viewer
 * chosen by its kind attribute. Materials come from the XML at bookSettingData.MaterialFilePath:
 * the page constructor binds listBoxPage to materials linked to either shown page, and choosing a
 * tree category rebinds listBoxEtc to materials whose ids sit under that category node. Selection
 * changes and tab switches lead into dispPreview, which shows an image, the embedded Flash control
 * or the web browser. Opening resolves the item's path in getSelectedItemDataPath, then
 * openMaterialFile hands it to a slide show, HTML, mask or generic viewer and closes this window.
 * The Flash control gets InitializeLoader only after it raises FlashLoadComplete.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Dorlania.CYTETEC.Common.FlashLoader;
using Dorlania.CYTETEC.Common.IO;
using Dorlania.CYTETEC.Presentation.Common.Book;
using Dorlania.CYTETEC.Presentation.Common.IO;
using Dorlania.CYTETEC.Common.Object;
using Dorlania.CYTETEC.Presentation.Classes;
using Path = Dorlania.CYTETEC.Common.IO.Path;
using File = System.IO.File;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// MaterialWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MaterialWindow : Window
    {
        /// <summary>
        /// Used in the load-failure messages. Window_Loaded replaces it for the three start types
        /// it handles; any other start type keeps this default.
        /// </summary>
        private string materialName = "部品・公式";
        /// <summary>
        /// Must equal the x:Name of the tab items, because getSelectedItemDataPath chooses its list
        /// box by switching on TabItem.Name.
        /// </summary>
        const string pageTabName = "tabItemPage";
        const string etcTabName = "tabItemEtc";
        /// <summary>
        /// Only the page constructor sets this, when binding the page list throws, so callers can
        /// check it once construction returns.
        /// </summary>
        public bool IsError = false;
        private BookSettingData bookSettingData;
        /// <summary>
        /// Holds the list box of the tab selected most recently, as recorded by
        /// tabControlList_SelectionChanged.
        /// </summary>
        private ListBox previousTargetList = null;
        /// <summary>
        /// Flash control passed in by the caller, kept apart from this window's own uCFlashControl
        /// that draws previews.
        /// </summary>
        private UCFlashControl targetFlashLoader;
        /// <summary>
        /// Passed on to the HTML, mask and generic viewers that openMaterialFile starts.
        /// </summary>
        private bool isReadOnlyMode;

        #region MaterialWindow
        /// <summary>
        /// Category-only form: it selects the Etc tab and collapses the page tab, so only lists
        /// filled by TreeViewItem_Selected can be reached, and listBoxPage stays unbound.
        /// </summary>
        public MaterialWindow(BookSettingData bookSettingData, UCFlashControl targetFlashLoader, bool isReadOnlyMode = false)
        {
            InitializeComponent();

            this.bookSettingData = bookSettingData;
            tabItemEtc.IsSelected = true;
            tabItemPage.Visibility = System.Windows.Visibility.Collapsed;
            this.targetFlashLoader = targetFlashLoader;
            this.isReadOnlyMode = isReadOnlyMode;

            #region Flashコンテンツを読み込む
            try
            {
                // Subscribing before LoadLoader lets the loader's FlashLoadComplete event reach
                // flashLoadComplete.
                uCFlashControl.FlashEvent += new UCFlashControl.FlashEventHandler(uCFlashControl_FlashEvent);
                // A false return becomes an exception so that both failure kinds share one
                // message-and-shutdown path; in that case ex.Message is only the generic exception
                // text.
                if (!uCFlashControl.LoadLoader(false))
                    throw new Exception();
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this,
                    "読み込みファイルにエラーが発生しましたので終了しました。\n" +
                    "【エラー詳細】\n" +
                    ex.Message,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning,
                    MessageBoxResult.Cancel,
                    "OK",
                    "はい", "いいえ", "キャンセル",
                    "");
                // Ends the whole application, not just this window, once the user has acknowledged
                // the message.
                Application.Current.Shutdown();
            }
            #endregion
        }

        #endregion

        #region MaterialWindow
        /// <summary>
        /// Page form: the materials tied to either of the two open pages are listed in the page
        /// tab, which starts selected.
        /// </summary>
        public MaterialWindow(BookSettingData bookSettingData, int leftPageNo, int rightPageNo, UCFlashControl targetFlashLoader, bool isReadOnlyMode = false)
        {
            InitializeComponent();

            this.bookSettingData = bookSettingData;
            tabItemPage.IsSelected = true;
            #region ページに紐付いている材料リストを取得する

            try
            {
                // getMaterialList returns null after showing its own message when the XML can't be
                // read. SetBinding throws on a null binding, and the catch below records that in
                // IsError.
                listBoxPage.SetBinding(ItemsControl.ItemsSourceProperty, getMaterialList(this.bookSettingData.MaterialFilePath, leftPageNo, rightPageNo));
                listBoxPage.Items.Refresh();
                // These assignments follow the binding inside the try, so if binding throws,
                // targetFlashLoader stays null and isReadOnlyMode stays false.
                this.targetFlashLoader = targetFlashLoader;
                this.isReadOnlyMode = isReadOnlyMode;
            }
            catch
            {
                // Construction continues after this, so the Flash preview still loads even when
                // the page list failed.
                IsError = true;
            }
            #endregion

            #region Flashコンテンツを読み込む
            try
            {
                uCFlashControl.FlashEvent += new UCFlashControl.FlashEventHandler(uCFlashControl_FlashEvent);
                if (!uCFlashControl.LoadLoader(false))
                    throw new Exception();
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this,
                    "読み込みファイルにエラーが発生しましたので終了しました。\n" +
                    "【エラー詳細】\n" +
                    ex.Message,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning,
                    MessageBoxResult.Cancel,
                    "OK",
                    "はい", "いいえ", "キャンセル",
                    "");
                Application.Current.Shutdown();
            }
            #endregion
        }

        #endregion

        #region Form Event

        #region Window_Loaded
        /// <summary>
        /// Runs once the window is shown. It sets the title for the start type, loads the category
        /// XML into the "Category" XmlDataProvider that feeds treeViewCategory, and then selects
        /// the first page item.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            #region カテゴリーの初期化
            switch (InitializePresentation.StartType)
            {
                case ConstMembers.StartType.Japanese:
                    // The chained assignment puts one string into the window title, the heading
                    // and materialName together, so later error messages use the same word.
                    Title = textBlockTitle.Text = materialName = "資料";
                    break;
                case ConstMembers.StartType.English:
                    Title = textBlockTitle.Text = materialName = "指導素材・活動素材";
                    break;
                case ConstMembers.StartType.Social:
                    Title = textBlockTitle.Text = materialName = "部品";
                    break;
            }

            // The heading is prefixed with the book name, while the window Title keeps the plain
            // category word that openMaterialFile later reuses.
            textBlockTitle.Text = bookSettingData.BookName + "の" + textBlockTitle.Text;

            XmlDataProvider Category = ((XmlDataProvider)this.Resources["Category"]);

            var xmlDocument = new XmlDocument();
            // A load failure only shows a message; the empty XmlDocument is still handed to the
            // provider below, so the tree shows nothing.
            try
            {
                xmlDocument.Load(bookSettingData.MaterialCategoryFilePath);
            }
            catch
            {
                MessageBoxEx.Show(this, string.Format("{0}のファイルの読み込みに失敗しました。", materialName));
            }
            Category.Document = xmlDocument;
            #endregion

            // Selecting index 0 raises listBox_SelectionChanged, which draws the first preview.
            listBoxPage.SelectedIndex = 0;
            listBoxPage.Focus();

            // With the browser disabled, HTML previews navigated in dispPreview are shown but take
            // no input.
            webBrowser.IsEnabled = false;
        }

        #endregion

        #region Window_Closed
        /// <summary>
        /// Reactivating the owner returns focus to the window this one was opened from; the preview
        /// Flash control is disposed with the window.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            #region ウィンドウのアクティブ状態を変更する

            if (Owner != null)
                Owner.Activate();
            #endregion

            uCFlashControl.Dispose();
        }
        #endregion

        #region Window_MouseLeftButtonDown
        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Lets the user move the window by holding the left button anywhere on it.
            this.DragMove();
        }
        #endregion

        #region buttonClose_Click
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion

        #endregion

        #region Method

        #region ページに紐づいている補助教材一覧の取得方法
        /// <summary>
        /// ページに紐付いている補助教材一覧の形式を生成
        /// </summary>
        /// <param name="leftPageNo"></param>
        /// <param name="rightPageNo"></param>
        /// <param name="materialFilePath"></param>
        private Binding getMaterialList(string materialFilePath, int leftPageNo, int rightPageNo)
        {
            // Builds a binding over a LINQ query: every relatedpage of every material under
            // presentation/materials whose pageno equals either page, projected to its parent
            // material. For pages 12 and 13, a material with relatedpage pageno="12" is listed,
            // and one with entries for both 12 and 13 is listed twice, once for each match. Page
            // numbers are compared as strings, so pageno="012" does not match 12.
            XDocument xmldocument;
            var binding = new Binding();

            try
            {
                // A missing presentation or materials element makes the chained Element calls
                // throw a NullReferenceException here, which the catch reports like a load
                // failure.
                xmldocument = XDocument.Load(materialFilePath);
                var result = from target in xmldocument.
                                                Element("presentation").Element("materials").Elements("material").
                                                Elements("relatedpage")

                             where
                             (string)target.Attribute("pageno") == leftPageNo.ToString() ||
                             (string)target.Attribute("pageno") == rightPageNo.ToString()

                             select target.Parent;

                // The query is stored, not run; its filter executes when the ListBox enumerates
                // the binding source.
                binding.Source = result;
            }
            catch
            {
                MessageBoxEx.Show(this, string.Format("{0}のファイルの読み込みに失敗しました。", materialName));
                // A null return signals failure to the constructor, whose SetBinding call then
                // fails and sets IsError.
                return null;
            }
            return binding;
        }
        #endregion

        #region 材料一覧の再構築方法
        /// <summary>
        /// 指定されたデータに添って材料一覧を再構築
        /// </summary>
        /// <param name="sourceData">材料一覧を作り直すためのデータ</param>
        private void setCategoryData(Object sourceData)
        {
            // Rebinding replaces the whole Etc list. A null source empties it, and setting index 0
            // afterwards triggers listBox_SelectionChanged so the preview follows the new first
            // item.
            var binding = new Binding();
            binding.Source = sourceData;
            listBoxEtc.SetBinding(ItemsControl.ItemsSourceProperty, binding);
            listBoxEtc.Items.Refresh();
            listBoxEtc.SelectedIndex = 0;
        }
        #endregion

        #region 資料を開く方法

        #region ListBoxItem_MouseDoubleClick
        /// <summary>
        /// 資料を開く
        /// </summary>
        private void ListBoxItem_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            openMaterialFile();
        }

        private void buttonOpen_Click(object sender, RoutedEventArgs e)
        {
            openMaterialFile();
        }
        #endregion

        #region openMaterialFile
        /// <summary>
        /// 資料を開く
        /// </summary>
        private void openMaterialFile()
        {
            // title is assigned only in the mask and generic branches; the HTML branches read the
            // element's title attribute directly.
            string data, kind, title;
            XElement targetElement = null;

            // Continues only when the selected item yielded a non-null data value, so
            // targetElement is non-null in every branch below.
            if (getSelectedItemDataPath(out data, out kind, ref targetElement))
            {
                //  閲覧元の親ウィンドウ
                Window parentWindow = this.Owner ?? InitializePresentation.AppClass.MainWindow;

                // Chooses the owner for viewers opened from here. If the owner is not a
                // PresenWindow and has its own owner, that grand-owner is used; an
                // Html5CanvasViewWindow owner with an OpenOwner hands over that OpenOwner instead.
                // For example, an owner with no owner of its own stays the parent.
                if (this.Owner != null)
                {
                    if (!(this.Owner is PresenWindow) && this.Owner.Owner != null)
                        parentWindow = this.Owner.Owner;

                    if (this.Owner is Html5CanvasViewWindow && ((Html5CanvasViewWindow)this.Owner).ContentViewWindow.OpenOwner != null)
                        parentWindow = ((Html5CanvasViewWindow)this.Owner).ContentViewWindow.OpenOwner;
                }

                //  ■  スライドショーの場合
                if (kind == "slide")
                {
                    #region スライドショーを開く
                    // The new window is owned by this window's owner, not by this window, because
                    // this window closes right after Show; Activate then brings the slide show to
                    // the front.
                    SlideShowWindow slideWindow = new SlideShowWindow(data);
                    slideWindow.Owner = this.Owner;
                    slideWindow.Show();
                    this.Close();
                    slideWindow.Activate();
                    #endregion
                }

                //  ■  HTMLスライドショーの場合
                else if (kind == "htmlslide")
                {
                    #region HTMLスライドショー※を開く
                    // The HTML slide show also gets the item's title attribute, which may be null
                    // when absent.
                    HtmlSlideShowWindow htmlSlideWindow = new HtmlSlideShowWindow(data, (string)targetElement.Attribute("title"));
                    htmlSlideWindow.Owner = this.Owner;
                    htmlSlideWindow.Show();
                    this.Close();
                    htmlSlideWindow.Activate();
                    #endregion
                }
                
                //  ■  HTMLファイルを開く場合
                else if ((kind == "html") || (kind == "htmltextview"))
                {
                    #region HTMLファイルを開く

                    // This window closes before the file opens. The CompareTo test is true only
                    // for "htmltextview", so the flag tells the two HTML kinds apart.
                    this.Close();
                    Open.OpenSimpleHTMLFile(data, bookSettingData, parentWindow, kind.CompareTo("html") != 0,
                                            (string)targetElement.Attribute("title"), isReadOnlyMode);

                    #endregion
                }

                //  ■  マスク教材を開く場合だったら
                else if (kind == "mask")
                {
                    #region マスク教材※を開く

                    // In the mask branch, data is the raw data attribute (a page number) rather
                    // than a combined path, because getSelectedItemDataPath leaves mask data
                    // uncombined.
                    if (targetElement == null) 
                    {
                        return;
                    }

                    string bookid = (string)targetElement.Attribute("bookid");
                    string coordinates = (string)targetElement.Attribute("coordinates");
                    string targetTitle = (string)targetElement.Attribute("title");
                    // A missing or empty title attribute falls back to this window's Title.
                    title = !string.IsNullOrEmpty(targetTitle) ? targetTitle : this.Title;

                    int pageNo;
                    try
                    {
                        // For data "15" the mask opens page 15. Non-numeric data ends the branch
                        // silently, like every other early return here, which also leaves this
                        // window open.
                        pageNo = int.Parse(data);
                    }
                    catch
                    {
                        return;
                    }

                    //  必須項目が立たされているか確認
                    if (string.IsNullOrEmpty(bookid) || string.IsNullOrEmpty(coordinates) || title == null)
                    {
                        return;
                    }

                    //  書籍が存在するか確認
                    var bookInfo = new BookInfo(bookid);
                    // The mask may come from another book, named by bookid; if no such book is
                    // found, nothing opens.
                    if (!bookInfo.HasValue)
                    {
                        return;
                    }

                    var bookDirectory = new DirectoryInfo(bookInfo.BookDirectory);
                    if (bookDirectory == null)
                    {
                        return;
                    }

                    //  教材データを取得出来るように情報を整理していく
                    var buttonSettingData = new BookSettingData();
                    // The settings merge the target book's identity and directory with this book's
                    // class directory and read-only flag.
                    buttonSettingData.BookDirectoryName = bookInfo.BookDirectoryName;
                    buttonSettingData.SelectClassDirectoryName = bookSettingData.SelectClassDirectoryName;
                    buttonSettingData.BookId = bookInfo.BookId;
                    buttonSettingData.ReadOnly = bookSettingData.ReadOnly;

                    //  教材データを取得
                    var bookData = new BookData();
                    // Both steps must succeed, user data first; because of short-circuiting,
                    // prepareLoadData is not called when prepareUserData fails.
                    if (!bookData.prepareUserData(buttonSettingData, bookInfo.BookDirectory) || !bookData.prepareLoadData(buttonSettingData))
                    {
                        return;
                    }

                    // The title fills both title arguments, the display mode is "fit", and the
                    // window opens maximized under this window's owner, which also becomes its
                    // OpenOwner.
                    var maskContentsWindow = new MaskContentsWindow(buttonSettingData, pageNo, title, coordinates, null, "fit",
                                                                    title, null, isReadOnly: isReadOnlyMode);
                    maskContentsWindow.WindowState = WindowState.Maximized;
                    maskContentsWindow.Owner = this.Owner;
                    maskContentsWindow.OpenOwner = this.Owner;

                    //  ウィンドウのサイズを可変とする
                    maskContentsWindow.MinWidth = 500d * InitializePresentation.SystemDpiScale;
                    // The minimum width scales with the system DPI factor (1.5 gives 750), while
                    // the minimum height stays fixed at 580.
                    maskContentsWindow.MinHeight = 580d;

                    // Same show, close, activate order as the slide show branches, so the new
                    // window ends up in front.
                    maskContentsWindow.Show();
                    this.Close();
                    maskContentsWindow.Activate();

                    #endregion
                }

                //  ■  汎用教材を開く場合だったら
                else
                {
                    // Any kind not matched above, including the default "file", goes here; a
                    // missing title attribute gives a null title.
                    try
                    {
                        title = (string)targetElement.Attribute("title");
                    }
                    catch
                    {
                        title = "";
                    }

                    // The failure message uses parentWindow as owner because this window is
                    // already closed, and it names the material with this window's Title.
                    this.Close();
                    if (!Open.OpenFile(data, parentWindow, bookSettingData, isReadOnlyMode, isMaterial: true, isDefaultApplication: true, title: title))
                        MessageBoxEx.Show(parentWindow, "指定した" + Title + "を開く事が出来ませんでした。");
                }
            }
        }
        #endregion

        #region getSelectedItemDataPath
        /// <summary>
        /// 選択されている項目からパスを取得する
        /// </summary>
        /// <returns>成否</returns>
        private bool getSelectedItemDataPath( out string data, out string kind, ref XElement targetElement)
        {
            // kind starts as "file" and data as null, so any early exit returns false with those
            // defaults.
            data = null;
            kind = "file";

            // The selected tab's Name decides which list is read; a tab whose name matches neither
            // constant yields no list and false.
            var selectedTabItem = tabControlList.SelectedItem as TabItem;
            ListBox targetListBox = null;

            if (selectedTabItem != null)
            {
                #region ListBoxを特定する
                switch (selectedTabItem.Name)
                {
                    case pageTabName:
                        targetListBox = listBoxPage;
                        break;
                    case etcTabName:
                        targetListBox = listBoxEtc;
                        break;
                }
                #endregion

                if (targetListBox != null)
                {
                    #region 特定したListBoxから選択項目を取り出す
                    targetElement = targetListBox.SelectedItem as XElement;
                    if (targetElement != null)
                    {
                        // An item without a kind attribute is treated as an ordinary file.
                        kind = (string)targetElement.Attribute("kind") ?? "file";
                        var filePath = (string)targetElement.Attribute("data");

                        // Mask items keep their data as is because it holds a page number, not a
                        // path.
                        if (kind == "mask")
                        {
                            data = filePath;
                        }
                        else
                        {
                            try
                            {
                                // ﾃﾞｰﾀの位置を判定
                                var isCommon = (string)targetElement.Attribute("iscommon") ?? bool.FalseString;
                                // iscommon "true" or "True" resolves the file under
                                // ContentDirectoryPath; a missing attribute reads as false and
                                // resolves under MateriaDataDirectoryPath. Unparsable text such as
                                // "yes" makes bool.Parse throw, and the catch also falls back to
                                // MateriaDataDirectoryPath.
                                if (!string.IsNullOrEmpty(isCommon) && bool.Parse(isCommon))
                                    data = Path.CombinePath(true, bookSettingData.ContentDirectoryPath, filePath);
                                else
                                    data = Path.CombinePath(true, bookSettingData.MateriaDataDirectoryPath, filePath);
                            }
                            catch
                            {
                                data = Path.CombinePath(true, bookSettingData.MateriaDataDirectoryPath, filePath);
                            }
                        }

                        // Success requires a non-null result; for a mask item, that means the data
                        // attribute must be present.
                        if (data != null)
                            return true;
                    }
                    #endregion
                }
            }
            return false;
        }
        #endregion

        #endregion

        #endregion

        #region 材料一覧を再構築する方法

        #region タブが切り替わったときプレビュー表示も切り替える方法
        /// <summary>
        /// タブが切り替わったとき
        /// </summary>
        private void tabControlList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the preview in step with the newly selected tab: it clears the preview,
            // selects the first item so the list's own handler draws it, or redraws the current
            // selection.
            if (sender is TabControl)
            {
                var tabControl = sender as TabControl;
                if ((tabControl.SelectedIndex != -1) && (tabControl.SelectedItem is TabItem))
                {
                    var tabItem = tabControl.SelectedItem as TabItem;
                    if (tabItem != null)
                    {
                        if (tabItem.Content is DependencyObject)
                        {
                            // Finds a ListBox in the tab content's visual tree through the shared
                            // GetVisualChild helper.
                            var targetListBox = Dorlania.CYTETEC.Common.Object.Control.GetVisualChild<ListBox>(tabItem.Content as DependencyObject);
                            if (targetListBox != null)
                            {
                                // With no items, the image is cleared and the Flash control
                                // hidden; the web browser's visibility is left as it is.
                                if (targetListBox.Items.Count == 0)
                                {
                                    #region 表示するアイテムが無い場合、プレビューはクリアする
                                    imagePreview.Source = null;
                                    uCFlashControl.Visibility = System.Windows.Visibility.Collapsed;
                                    #endregion
                                }
                                else if (targetListBox.SelectedIndex == -1)
                                {
                                    #region 表示するアイテムがある場合、最初のアイテムを選択する
                                    // Changing the index raises listBox_SelectionChanged, which
                                    // draws the preview, so dispPreview is not called here.
                                    targetListBox.SelectedIndex = 0;
                                    #endregion
                                }
                                else
                                {
                                    #region 選択先のプレビューを表示する
                                    // The selection is unchanged and raises no event, so the
                                    // preview is redrawn directly for this tab's list.
                                    dispPreview(targetListBox);
                                    #endregion
                                }

                                previousTargetList = targetListBox;

                                return;
                            }
                        }
                    }
                }
                // Reached when no tab is selected or no list box is found in its content.
                imagePreview.Source = null;
                uCFlashControl.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        #endregion

        #region カテゴリーが切り替わった時再構築を行う方法
        /// <summary>
        /// カテゴリーが切り替わった時に保持する
        /// </summary>
        private void TreeViewItem_Selected(object sender, RoutedEventArgs e)
        {
            // The tree's items are XmlElement nodes from the Category provider's document, so the
            // selected node is read as one.
            var item = treeViewCategory.SelectedItem as XmlElement;
            if (item != null)
            {
                XDocument xdocument1, xdocument2;

                #region データの呼び出し
                try
                {
                    // The category node is copied into an XDocument so that LINQ to XML can query
                    // it; the material file is reloaded on every selection.
                    xdocument1 = XDocument.Load(new XmlNodeReader(item));
                    xdocument2 = XDocument.Load(bookSettingData.MaterialFilePath);
                }
                catch
                {
                    MessageBoxEx.Show(this, string.Format("{0}のファイルの読み込みに失敗しました。", materialName));
                    return;
                }
                #endregion

                #region 絞込後の材料一覧の取得

                //  カテゴリーに紐づいているものがあるか確認
                var documents = xdocument1
                                    .Descendants("material")
                                    .OrderBy(target => (string)target.Attribute("id"))
                                    .Select(target => (string)target.Attribute("id"))
                                    .Distinct();

                // documents holds the distinct material ids found anywhere under the chosen node,
                // nested subcategories included, in sorted order: ids "b", "a", "a" give "a", "b".
                // With none, the Etc tab is shown empty.
                if (documents.Count() < 1)
                {
                    #region カテゴリー項目が無い場合は、塗りつぶした背景と空欄の材料一覧を表示する。
                    if (!tabItemEtc.IsSelected)
                    {
                        tabItemEtc.IsSelected = true;
                    }
                    setCategoryData(null);
                    #endregion
                    return;
                }

                //  絞込条件に合致する一覧表を生成
                var result = from target in xdocument2.Descendants("material")

                             join editTarget in documents
                             on (string)target.Attribute("id")
                             equals editTarget
                             into joinResult
                             from filter in joinResult
                             select target;

                //  絞込条件に合致する一覧表がある場合は、その一覧を表示する。
                if (result != null)
                {
                    // The join lists materials from the material file in that file's order, each
                    // once per matching category id. Because the ids are distinct, a material
                    // appears once unless the file itself repeats its id.
                    setCategoryData(result);
                    if (!tabItemEtc.IsSelected)
                    {
                        tabItemEtc.IsSelected = true;
                    }
                    // TreeViewItem.Selected bubbles, so marking it handled keeps ancestor items
                    // from running this handler again for the same selection.
                    e.Handled = true;
                }
                #endregion
            }
        }
        #endregion

        #endregion

        #region フラッシュ読み込み完了イベント

        #region uCFlashControl_FlashEvent
        /// <summary>
        /// FLASHからのイベント情報を受け取ったとき。
        /// </summary>
        private void uCFlashControl_FlashEvent(object sender, FlashEventArgs e)
        {
            #region パラメータがあるか確認

            // Without an argument array, FlashLoadComplete can't be checked, so the call is
            // rejected with a message.
            if (e.Arguments == null)
            {
                MessageBoxEx.Show(this, "Flashコンテンツから不正な値を受け取りました。");
                return;
            }
            #endregion

            try
            {
                // Only FlashLoadComplete is acted on; any other function name is ignored.
                switch (e.FunctionName)
                {
                    //  読み込み完了を受け取った場合
                    case "FlashLoadComplete":
                        bool result;
                        // The first argument must parse as a bool. An empty array throws
                        // IndexOutOfRangeException, which the catch turns into the link-failure
                        // message.
                        if (bool.TryParse(e.Arguments[0].ToString(), out result))
                        {
                            flashLoadComplete(result);
                        }
                        break;
                }
            }
            catch
            {
                MessageBoxEx.Show(this, "エラーが発生しました。\n\nFlashとの連携に失敗しました。");
            }

        }
        #endregion

        #region flashLoadComplete
        /// <summary>
        /// Re-enables the window and sends InitializeLoader to the preview control. Failures are
        /// shown as messages, and the method returns true in every case.
        /// </summary>
        private object flashLoadComplete(bool result)
        {
            this.IsEnabled = true;

            #region Flashコンテンツに対して初期化を行う
            try
            {
                uCFlashControl.CallFunction("InitializeLoader", 4);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, ex.Message);
            }
            #endregion

            return true;
        }
        #endregion

        #endregion

        #region リストの選択が切り替わったときプレビュー表示も切り替える方法
        /// <summary>
        /// リストの選択が切り替わったとき
        /// </summary>
        private void listBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a bubbling routed event; handling it here stops it from reaching
            // tabControlList_SelectionChanged on the enclosing TabControl.
            e.Handled = true;

            if (sender is ListBox)
            {
                // Index -1 occurs when a list is rebound or emptied; there is nothing to preview
                // then.
                if (((ListBox)sender).SelectedIndex == -1)
                    return;

                dispPreview(sender as ListBox);
            }
        }
        #endregion

        #region 材料のプレビュー表示を行う方法
        /// <summary>
        /// 材料のプレビューを表示する
        /// </summary>
        private void dispPreview(ListBox targetListBox)
        {
            // Builds an image path from the item's kind, data, preview and iscommon attributes. If
            // no image applies, it may show the Flash control for .swf or the browser for html;
            // failing that, it falls back to the built-in no-preview image.
            if (targetListBox != null)
            {
                var targetElement = targetListBox.SelectedItem as XElement;
                if (targetElement != null)
                {
                    var kind = (string)targetElement.Attribute("kind") ?? "file";
                    string path = null;

                    var data = (string)targetElement.Attribute("data");       //  ファイル名だったりURLだったり
                    var preview = (string)targetElement.Attribute("preview"); //  プレビューのパス名
                    // Stays true unless the Flash or browser preview is shown, and decides whether
                    // the no-preview image is used when no path is found.
                    var isDefaultPriview = true;

                    var isCommon = false;
                    // A missing or unparsable iscommon leaves isCommon false.
                    try
                    {
                        var targetstr = (string)targetElement.Attribute("iscommon") ?? bool.FalseString;
                        isCommon = bool.Parse(targetstr);
                    }
                    catch { }

                    #region スライドショーの表示
                    if (kind == "slide")
                    {
                        if (!string.IsNullOrEmpty(data) && !string.IsNullOrEmpty(preview))
                        {
                            var materialDataPath = isCommon ? bookSettingData.ContentDirectoryPath : bookSettingData.MateriaDataDirectoryPath;
                            // A slide preview sits in a folder named after the data file without
                            // its extension. data "slides/intro.ppt" with preview "p.png" joins to
                            // materialDir/slides/intro/p.png.
                            path = Path.CombinePath(true,
                                                    materialDataPath,
                                                    System.IO.Path.GetDirectoryName(data),
                                                    System.IO.Path.GetFileNameWithoutExtension(data),
                                                    preview);
                        }
                    }
                    #endregion

                    #region HTMLスライドショー※の表示
                    else if (kind == "htmlslide")
                    {
                        if (!string.IsNullOrEmpty(data) && !string.IsNullOrEmpty(preview))
                        {
                            var materialDataPath = isCommon ? bookSettingData.ContentDirectoryPath : bookSettingData.MateriaDataDirectoryPath;
                            // An HTML slide preview sits in the same folder as its data file: data
                            // "show/index.html" with preview "t.png" gives materialDir/show/t.png.
                            path = Path.CombinePath(true,
                                                    materialDataPath,
                                                    System.IO.Path.GetDirectoryName(data),
                                                    preview);
                        }
                    }
                    #endregion

                    #region マスク教材の表示
                    else if (kind == "mask")
                    {
                        if (!string.IsNullOrEmpty(preview))
                        {
                            // Non-common mask previews come from MaterialPreviewDirectoryPath, not
                            // from the material data directory.
                            var materialDataPath = isCommon ? bookSettingData.ContentDirectoryPath : bookSettingData.MaterialPreviewDirectoryPath;
                            path = Path.CombinePath(true,
                                                    materialDataPath,
                                                    preview);
                        }
                    }
                    #endregion

                    #region 汎用のプレビューを取得を行う
                    else
                    {
                        #region 対象よりプレビューを指定されていればそのプレビューを使う
                        // This path is always joined under ContentDirectoryPath, whatever iscommon
                        // says; only its extension is used. Data "pic.JPG" gives ".jpg", so the
                        // data file itself becomes the preview.
                        var resultPath = Path.CombinePath(true, bookSettingData.ContentDirectoryPath, data);

                        var extension = resultPath != null ? System.IO.Path.GetExtension(resultPath) : null;
                        extension = extension != null ? extension.ToLower() : extension;
                        if(resultPath != null)
                        {
                            if (extension == ".bmp" ||
                                extension == ".png" ||
                                extension == ".jpg" ||
                                extension == ".jpeg")
                            {
                                preview = data;
                            }
                        }

                        if (!string.IsNullOrEmpty(preview))
                        {
                            if (isCommon)
                            {
                                path = Path.CombinePath(true, bookSettingData.ContentDirectoryPath, preview);
                            }
                            else
                            {
                                path = Path.CombinePath(true, bookSettingData.MaterialPreviewDirectoryPath, preview);
                            }
                        }

                        // Reached when no preview image applies; the data's extension or the html
                        // kind then picks an embedded preview.
                        if (string.IsNullOrEmpty(path))
                        {
                            #region FLASHの場合

                            //  プレビューを選択できているが、プレビュー画像を設定していない。
                            //  その為、FLASHなどの専用の埋め込みプレビューを展開する事にした。
                            if (string.Compare(System.IO.Path.GetExtension(data), ".swf", true) == 0)
                            {
                                // The .swf extension test above ignores case, so ".SWF" also lands
                                // here.
                                string MaterialswfPath = null;

                                if (isCommon)
                                {
                                    MaterialswfPath = Path.CombinePath(true, bookSettingData.ContentDirectoryPath, data);
                                }
                                else
                                {
                                    MaterialswfPath = Path.CombinePath(true, bookSettingData.MateriaDataDirectoryPath, data);
                                }

                                if (!string.IsNullOrEmpty(MaterialswfPath))
                                {
                                    // Without a ready Flash runtime, a warning with no owner is
                                    // shown and the method returns, leaving the previous preview
                                    // on screen.
                                    if (!UCFlashControl.IsFlashReady)
                                    {
                                        String Message = ConstMembers.GetFlashUninstallMessage();

                                        MessageBoxEx.Show(
                                            owner: null,
                                            messageBoxText: Message,
                                            button: MessageBoxButton.OK,
                                            icon: MessageBoxImage.Warning,
                                            defaultResult: MessageBoxResult.Cancel,
                                            cancelButtonText: "OK",
                                            yesButtonText: "はい",
                                            noButtonText: "いいえ",
                                            allButtonText: "キャンセル",
                                            yestoallButtonText: "");

                                        return;
                                    }

                                    // Exactly one of the three preview surfaces is visible; the
                                    // Flash control takes over and the no-preview fallback is
                                    // skipped.
                                    imagePreview.Visibility = System.Windows.Visibility.Collapsed;
                                    uCFlashControl.Visibility = System.Windows.Visibility.Visible;
                                    webBrowser.Visibility = System.Windows.Visibility.Collapsed;
                                    FlashContents(MaterialswfPath);
                                    isDefaultPriview = false;
                                }
                            }
                            #endregion

                            #region JavaScriptの場合
                            else if (kind == "html")
                            {
                                // Reached only for kind "html" items whose data does not end in
                                // .swf.
                                string ScriptPath = null;

                                if (isCommon)
                                {
                                    ScriptPath = Path.CombinePath(true, bookSettingData.ContentDirectoryPath, data);
                                }
                                else
                                {
                                    ScriptPath = Path.CombinePath(true, bookSettingData.MateriaDataDirectoryPath, data);
                                }

                                if (!string.IsNullOrEmpty(ScriptPath))
                                {
                                    imagePreview.Visibility = System.Windows.Visibility.Collapsed;
                                    uCFlashControl.Visibility = System.Windows.Visibility.Collapsed;
                                    webBrowser.Visibility = System.Windows.Visibility.Visible;
                                    // The browser opens the combined path as a Uri, which needs an
                                    // absolute path.
                                    webBrowser.Navigate(new Uri(ScriptPath));
                                    isDefaultPriview = false;
                                }
                            }
                            #endregion

                            #region STPGの場合
                            else if (string.Compare(System.IO.Path.GetExtension(data), ".stpg", true) == 0)
                            {
                                // An .stpg file sets path itself, so the image loader below tries
                                // to decode it directly.
                                if (isCommon)
                                {
                                    path = Path.CombinePath(true, bookSettingData.ContentDirectoryPath, data);
                                }
                                else
                                {
                                    path = Path.CombinePath(true, bookSettingData.MateriaDataDirectoryPath, data);
                                }
                            }
                            #endregion
                        }
                        #endregion
                    }
                    #endregion

                    #region プレビューの表示
                    // Any path found is loaded as a bitmap. OnLoad reads the whole file during
                    // EndInit, so it is not kept open; if decoding fails, the error is swallowed
                    // and the previous preview stays visible.
                    if (!string.IsNullOrEmpty(path))
                    {
                        #region 画像の場合

                        try
                        {
                            var image = new BitmapImage();
                            image.BeginInit();
                            image.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
                            image.CacheOption = BitmapCacheOption.OnLoad;
                            image.UriSource = new Uri(path);
                            image.EndInit();
                            imagePreview.Source = image;

                            imagePreview.Visibility = System.Windows.Visibility.Visible;
                            uCFlashControl.Visibility = System.Windows.Visibility.Collapsed;
                            webBrowser.Visibility = System.Windows.Visibility.Collapsed;
                        }
                        catch { }

                        #endregion
                    }
                    else
                    {
                        #region 画像じゃない場合

                        // The image is cleared even when Flash or the browser now shows the
                        // preview.
                        imagePreview.Source = null;

                        if (isDefaultPriview)
                        {
                            // A pack URI to an image resource built into the application.
                            var defaultPath = "pack://application:,,,/Images/noPreview.png";

                            #region プレビュー画像を取得
                            var image = new BitmapImage();
                            image.BeginInit();
                            image.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
                            image.CacheOption = BitmapCacheOption.OnLoad;
                            image.UriSource = new Uri(defaultPath);
                            image.EndInit();
                            #endregion

                            imagePreview.Source = image;

                            imagePreview.Visibility = System.Windows.Visibility.Visible;
                            uCFlashControl.Visibility = System.Windows.Visibility.Collapsed;
                            webBrowser.Visibility = System.Windows.Visibility.Collapsed;
                        }

                        #endregion
                    }
                    #endregion

                }
            }
        }
        #endregion

        #region FlashContents
        /// <summary>
        /// SWFをプレビューに展開する
        /// </summary>
        /// <param name="materialswfPath"></param>
        public void FlashContents(string materialswfPath)
        {
            // Content is sent to the Flash control only when the file exists, with "fit" as the
            // display mode; otherwise the control keeps what it showed before.
            if (!string.IsNullOrEmpty(materialswfPath) && File.Exists(materialswfPath))
            {
                uCFlashControl.CallFunction("LoadContent", materialswfPath, 0, "fit");
            }
        }
        #endregion
    }
}
