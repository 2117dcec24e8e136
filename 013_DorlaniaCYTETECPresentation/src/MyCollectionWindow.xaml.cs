/*
 * Shows the user's saved collection as a folder tree plus an item list, and opens the item the
 * user clicks. The constructor makes sure the collection XML file exists, with checkFavoriteFile
 * writing a default file when needed. It then loads the file into an XmlDocument and hands it to
 * the XmlDataProvider resource that the tree and lists bind to. When the tree has loaded and the
 * owner is a PresenWindow, the list is filled with items tied to the pages being shown. Selecting
 * a folder or the relation entry swaps the list between that folder's items and the page-related
 * items. A left click resolves the item's book, opens it through LinkOperation and closes the
 * window on success, and isOpenCollection then keeps Window_Closed from re-activating the owner.
 */
using Dorlania.CYTETEC.Common;
using Dorlania.CYTETEC.Common.IO;
using Dorlania.CYTETEC.Common.Object;
using Dorlania.CYTETEC.Presentation.Common;
using Dorlania.CYTETEC.Presentation.Common.Book;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using Dorlania.CYTETEC.Presentation.Common.Xml;
using Dorlania.CYTETEC.Common.Xml;
using Dorlania.CYTETEC.Presentation.Common.Link;
using Dorlania.CYTETEC.Presentation.Classes;
using Directory = System.IO.Directory;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// マイコレクションウィンドウクラス
    /// </summary>
    public partial class MyCollectionWindow : Window
    {
        #region メンバー変数
        /// <summary>マイコレクションデータ</summary>
        private XmlDocument myCollectionDocument = null;

        /// <summary>書籍設定データ</summary>
        private BookSettingData bookSettingData = null;

        /// <summary>選択中の要素</summary>
        private XmlElement selectedElement = null;

        /// <summary>お気に入り情報ファイルのパス</summary>
        private string myCollectionXmlPath = null;

        /// <summary>左ページ番号</summary>
        private int leftPageNo;

        /// <summary>右ページ番号</summary>
        private int rightPageNo;

        /// <summary>エラーが発生フラグ</summary>
        private bool isError = false;

        /// <summary>コレクションが開いているか、閉じるか判断</summary>
        private bool isOpenCollection = false;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// マイコレクションウインドウクラスのコンストラクター
        /// </summary>
        /// <param name="bookSettingData">書籍設定データ</param>
        public MyCollectionWindow(BookSettingData bookSettingData, bool isRealOnly = false)
        {
            // InitializeComponent has to run before changeView, because ListViewItemPreview and
            // the view resources it looks up are created from the XAML.
            InitializeComponent();
            // Starts in icon view. The string is a resource key, and switchViewMenu passes menu
            // item names through the same path, so each name must match a view resource.
            this.changeView("IconView");

            //書籍設定データ
            this.bookSettingData = bookSettingData;

            // With false, an existing file is used as it is, and a default file is written only
            // when none exists. A null result means the path could not be built or the default
            // file could not be saved, and a message has already been shown.
            myCollectionXmlPath = checkFavoriteFile(this.bookSettingData, false);

            // isRealOnly only hides the option button; it stays enabled and keeps its click
            // handler.
            if (isRealOnly) {
                buttonOption.Visibility = Visibility.Hidden;
            }

            //マイコレクションファイルが存在しない場合
            if (string.IsNullOrEmpty(myCollectionXmlPath))
            {
                // マイコレクションの要素をすべて無効にする
                borderFolderTree.IsEnabled = false;
                // Returning here leaves myCollectionDocument null and the provider's Document
                // unset. isError stays false, so MyCollectionTree_Loaded goes on to the page
                // lookup, where setSelectedPageData skips on the null Document.
                ListViewItemPreview.IsEnabled = false;
                buttonOption.IsEnabled = false;
                return;
            }

            // Runs against the file on disk before Load, so the document loaded below reflects any
            // change this call writes to the file.
            Dorlania.CYTETEC.Presentation.Common.Book.BookInfo.ConvertFileBookInfoToBookId(myCollectionXmlPath);

            myCollectionDocument = new System.Xml.XmlDocument();
            try
            {
                // A parse or IO failure here is caught below. The user is told, and the file is
                // then replaced with a fresh default.
                myCollectionDocument.Load(myCollectionXmlPath);

            }catch 
            {
                MessageBoxEx.Show(this, "マイコレクションの情報取得に失敗しました。");
                try
                {
                    // isReWrite true overwrites the unreadable file with the default three-folder
                    // document, so the saved entries are lost. If this returns null, Load(null)
                    // throws and the catch below sets isError.
                    myCollectionXmlPath = checkFavoriteFile(this.bookSettingData, true);
                    myCollectionDocument = new System.Xml.XmlDocument();
                    myCollectionDocument.Load(myCollectionXmlPath);
                }catch
                {
                    // The window cannot close safely from inside the constructor, so the flag is
                    // read once the tree has loaded, and the window closes there.
                    this.isError = true;
                }
               
            }

            //お気に入りデータの「フォルダ」要素から「isselected」属性を削除する
            var directoryNodes = myCollectionDocument.SelectNodes("//directory");
            // Strips isselected from every directory element in the document, including the
            // default folders, which are written with it set to False.
            if (directoryNodes != null)
            {
                Dorlania.CYTETEC.Common.Xml.Attribute.DeleteAttributeData(directoryNodes, "isselected");
            }

            //マイコレクションフォルダツリーのデータソース取得
            XmlDataProvider myCollectionData = (XmlDataProvider)Resources["myCollectionData"];
            // Every binding in the window reads the collection through this provider.
            // listBoxItemRelation_Selected and setSelectedPageData check its Document for null
            // because this line is skipped when the file path is missing.
            myCollectionData.Document = myCollectionDocument;
		}
        #endregion

        #region イベント
        /// <summary>
        /// ウィンドウがクローズの際、メインウィンドウにフォーカスを当てる
        /// </summary>
        /// <param name="sender">イベント発生起動</param>
        /// <param name="e">イベント起動</param>
        private void Window_Closed(object sender, EventArgs e)
        {
            // 親ウィンドウがあり、マイコレクションからリンクを開いていない場合のみ、フォーカスを当てる
            if (this.Owner != null && !isOpenCollection)
            {
                // When a link was opened, the owner is left alone so the opened target keeps the
                // focus.
                this.Owner.Activate();
            }
        }

        /// <summary>
        /// フォルダツリー読込完了
        /// </summary>
        /// <param name="sender">イベント発生起動</param>
        /// <param name="e">イベント起動</param>
        private void MyCollectionTree_Loaded(object sender, RoutedEventArgs e)
        {
            // Close is requested and the method returns, so the page lookup below does not run
            // while the window is closing.
            if (this.isError)
            {
                // Closing here raises Closed, and Window_Closed then re-activates the owner
                // because isOpenCollection is still false.
                this.Close();
                return;
            }
            // 親ウィンドウがプレゼンウィンドウの場合、表示中のページ番号を取得する
            if (this.bookSettingData != null && Owner is PresenWindow)
            {
                // NowPage is used as the left page. Both numbers go into the XPath built in
                // setSelectedPageData, and they keep their default of 0 when the owner is not a
                // PresenWindow.
                this.leftPageNo = ((PresenWindow)Owner).NowPage;
                this.rightPageNo = ((PresenWindow)Owner).NowRightPageNo;

                //選択している書籍の選択しているフォルダ内の、登録アイテム情報で使用しているフォルダのみを抽出                        
                this.setSelectedPageData();
            }
        }
        /// <summary>
        /// マウス左button押下で拖
        /// </summary>
        /// <param name="sender">イベント発生者</param>
        /// <param name="e">イベント起動</param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws InvalidOperationException unless the left button is down, so the
            // state and the changed button are checked first.
            if ((e.ButtonState == MouseButtonState.Pressed) && (e.ChangedButton == MouseButton.Left))
            {
                this.DragMove();
            }
        }
        /// <summary>
        /// 「閉じる」ボタンのクリックイベント
        /// </summary>
        /// <param name="sender">イベント発生者</param>
        /// <param name="e">イベント起動</param>
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        ///切換表示形式
        /// </summary>
        /// <param name="sender">イベント発生者</param>
        /// <param name="e">イベント起動</param>
        private void switchViewMenu(object sender, RoutedEventArgs e)
        {

            // Each view menu item's Name doubles as the resource key of a ViewBase, for example
            // IconView, which the constructor also uses.
            MenuItem menuItem = sender as MenuItem;
            this.changeView(menuItem.Name);

        }

        /// <summary>
        /// 切換形式
        /// </summary>
        /// <param name="str">切換名</param>
        private void changeView(string str)
        {
            // FindResource throws when the key is missing. A resource that is not a ViewBase
            // becomes null through as, which puts the ListView back to its default view.
            ListViewItemPreview.View = ListViewItemPreview.FindResource(str) as ViewBase;
        }

        /// <summary>
        /// 左ボタン押下
        /// </summary>
        /// <param name="sender">イベント発生者</param>
        /// <param name="e">イベント起動</param>
	    private void ListViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	    {
            //初期化
		    this.selectedElement = null;

            // selectedElement is cleared before this check, so any other button leaves it null.
            if (e.ChangedButton == MouseButton.Left)
		    {
                var listViewItem = sender as ListViewItem;
                if (listViewItem == null)
                {
                    return;
                }

                // Content is the XmlElement from the XmlNodeList bound by updateListView or
                // setSelectedPageData.
                this.selectedElement = listViewItem.Content as XmlElement;
                if (this.selectedElement == null)
                {
                    return;
                }

                //情報取得
                String contentName = this.selectedElement.GetAttribute("contentname");
                String data = this.selectedElement.GetAttribute("data");
                String kind = this.selectedElement.GetAttribute("kind");
                string fit = this.selectedElement.GetAttribute("fit");
                string coordinates = this.selectedElement.GetAttribute("coordinates");

                // A contentname item whose data is an existing local path is handled as a file.
                // That changes which message is shown below if opening fails.
                if(kind == "contentname")
                {
                    if (System.IO.File.Exists(data))
                    {
                        kind = "file";
                    }

                }
                // For http items, data is parsed as a Uri. A file-scheme Uri, such as C:\docs or a
                // UNC share, whose raw path is neither an existing file nor an existing folder
                // stops here with a message. A string that cannot be parsed stops with the same
                // message.
                if (kind == "http")
                {
                    try
                    {
                        Uri uri = new Uri(data);
                        if (uri.Scheme == "file" && !File.Exists(data) && !Directory.Exists(data))
                        {
                            MessageBoxEx.Show(this, "登録先が見つからないか、ネットワークに接続されていません。", MessageBoxButton.OK, MessageBoxImage.Warning, System.Windows.MessageBoxResult.Cancel);
                            return;
                        }
                    }
                    catch
                    {
                        MessageBoxEx.Show(this, "登録先が見つからないか、ネットワークに接続されていません。", MessageBoxButton.OK, MessageBoxImage.Warning, System.Windows.MessageBoxResult.Cancel);
                        return;
                    }
                }
                
                // The bookid attribute wins. When it is empty, the bookinfo attribute is resolved
                // to a book id, and a failed lookup leaves bookId null so the item opens in the
                // current window's context.
                string bookId = this.selectedElement.GetAttribute("bookid");
                var bookInfo = (Dorlania.CYTETEC.Presentation.Common.Book.BookInfo)null;
		        if(string.IsNullOrEmpty(bookId))
		        {
                    bookInfo = Dorlania.CYTETEC.Presentation.Common.Book.BookInfo.GetBookIdFromBookInfo(this.selectedElement.GetAttribute("bookinfo"));
                    if (bookInfo != null)
			        {
                        bookId = bookInfo.BookId;
			        }else{
                        bookId = null;
			        }
                }

		        // With a book id, a separate read-only BookSettingData is built for that book.
		        // Without one, the link opens using this window's own bookSettingData.
		        if(!string.IsNullOrEmpty(bookId))
		        {
                    // HasValue false sends control to the else branch below, which shows the
                    // failure message and opens nothing.
                    bookInfo = new Dorlania.CYTETEC.Presentation.Common.Book.BookInfo(bookId);
                    if (bookInfo.HasValue == true)
                    {
                        // 書籍情報
                        var book = new BookData();
                        // 書籍設定データ
                        var bookSettingData = new BookSettingData();

                        // 書籍設定データを用意する
                        bookSettingData.BookId = bookInfo.BookId;
                        bookSettingData.SubjectName = bookInfo.BookSubject;
                        bookSettingData.ChangeBookName(bookInfo.BookName);
                        bookSettingData.BookDirectoryName = bookInfo.BookDirectoryName;
                        // The target book is always opened read-only. The class name and its
                        // directory are copied from the current settings so the same class context
                        // carries over.
                        bookSettingData.ReadOnly = true;
                        bookSettingData.SelectClassName = this.bookSettingData.SelectClassName;
                        bookSettingData.SelectClassDirectoryName = this.bookSettingData.SelectClassDirectoryName;

                        // 書籍データをユーザデータフォルダから取得
                        if (book.prepareUserData(bookSettingData, bookInfo.BookDirectory, false))
                        {
                            // 読み込む
                            if (book.prepareLoadData(bookSettingData))
                            {
                                // Flashファイルが存在するかの確認
                                if (Dorlania.CYTETEC.Common.FlashLoader.UCFlashControl.IsFlashReady == false && bookSettingData.PaperImageDataPath == null)
                                {
                                    // With the flash control not ready and no paper image path,
                                    // the book cannot be shown, so a warning appears and the
                                    // window stays open.
                                    string FlashUninstallMessage = ConstMembers.GetFlashUninstallMessage();
                                    MessageBoxEx.Show(null, FlashUninstallMessage, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    return;
                                }

                                // The fifth argument is true here and false in the no-book branch,
                                // which marks that this open goes through a separately loaded
                                // book.
                                var linkOperation = new LinkOperation(bookSettingData, contentName, data, kind, true ,this, bookId, coordinates);
                                bool canOpenReadOnly = true;
                                // canOpenReadOnly is false only when the current book is editable
                                // and the item points to that same book. For example, editing book
                                // X and clicking an item for X opens it in the current session
                                // rather than as a read-only copy.
                                if (this.bookSettingData.ReadOnly == false && bookInfo.BookId == this.bookSettingData.BookId)
                                {
                                    canOpenReadOnly = false;
                                }
                                
                                // Success is only recorded here; the window closes after both
                                // branches, at the isOpenCollection check.
                                if (linkOperation.OpenLink(canOpenReadOnly))
                                {
                                    //マイコレクションウィンドウを閉じる
                                    this.isOpenCollection = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // 起動失敗のダイアログボックスを表示
                        MessageBoxEx.Show(this, "書籍情報の取得に失敗しました。\n"
                                + "指定した書籍がインストールされていない可能性があります。"
                                , System.Windows.MessageBoxButton.OK, MessageBoxImage.Warning, System.Windows.MessageBoxResult.Cancel);
                    }

		        }else{

		            //「リンク」或いは「フォルダ」を開く
		            var linkOperation = new LinkOperation(this.bookSettingData, contentName, data, kind, false, this, bookId, coordinates);
                    // When OpenLink fails, the message depends on kind: file, http, or anything
                    // else.
                    if (linkOperation.OpenLink(true))
                    {
                        //マイコレクションウィンドウを閉じる
                        this.isOpenCollection = true; 
                    }
                    else if(kind == "file"){
                        // A .swf file, matched case-insensitively so .SWF also counts, while the
                        // flash control is not ready gets no message from this handler; every
                        // other failed file gets the not-found message.
                        if (Dorlania.CYTETEC.Common.FlashLoader.UCFlashControl.IsFlashReady == false && System.IO.Path.GetExtension(data).Equals(".swf", StringComparison.CurrentCultureIgnoreCase)) { }
                        else
                        {
                            MessageBoxEx.Show(this, "ファイルが存在しないか、アプリケーションを起動できませんでした。"
                                + "\n【対象のファイル】" + data
                                , System.Windows.MessageBoxButton.OK, MessageBoxImage.Warning, System.Windows.MessageBoxResult.Cancel);
                        }
                    }else if(kind == "http"){
                        MessageBoxEx.Show(this, "登録先が見つからないか、ネットワークに接続されていません。", MessageBoxButton.OK, MessageBoxImage.Warning, System.Windows.MessageBoxResult.Cancel);
                    }
                    else{
                        MessageBoxEx.Show(this, "登録したアイテムの情報が見つかりません"
                                , System.Windows.MessageBoxButton.OK, MessageBoxImage.Warning, System.Windows.MessageBoxResult.Cancel);

                    }
		         }

                // Closing after a successful open also stops Window_Closed from re-activating the
                // owner, because isOpenCollection is now true.
                if (isOpenCollection)
                {
                    this.Close();
                }
            }
            
	    }
        /// <summary>
        /// オプションボタンクリック時のイベント
        /// </summary>
        /// <param name="sender">イベント発生者</param>
        /// <param name="e">イベント起動</param>
        private void buttonOption_Click(object sender, RoutedEventArgs e)
        {
            //表示している入力再ページウィンドウを閉じる
            foreach (var item in Owner.OwnedWindows)
            {
                // Closes every InputPageNoWindow the owner holds before the option window opens.
                if (item is InputPageNoWindow)
                {
                    ((Window)item).Close();
                }
            }
  
            // leftPageNo is 0 unless MyCollectionTree_Loaded read it from a PresenWindow owner.
            var myCollectionOptionWindow = new MyCollectionOptionWindow(this.bookSettingData, this.leftPageNo);
            if (Owner != null)
            {
                myCollectionOptionWindow.Owner = Owner;
                // The owner is disabled and this window closes right after, so the option window
                // is left as the only one that accepts input.
                Owner.IsEnabled = false;
            }
            myCollectionOptionWindow.Show();

            this.Close();

        }
        #endregion

        #region メソッド

        /// <summary>
        /// Returns the collection file path. It writes a default file when isReWrite is true or the
        /// file is missing, and it returns an existing file without checking its contents. On a
        /// null path, a failed save or an exception it shows the same message and returns null. The
        /// default file holds a presentation root with a mycollection element and three directory
        /// children named with suffixes 1 to 3, each with kind directory and readonly and
        /// isselected set to False.
        /// </summary>
        private string checkFavoriteFile(BookSettingData bookSettingData, bool isReWrite)
        {
            #region マイコレクション情報ファイルが存在しない場合

            // The path sits directly under InitializePresentation.DataSavePath, and a null result
            // sends control to the else branch below.
            string myCollectionPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.DataSavePath, "mycollection.xml");
            if (myCollectionPath != null)
            {
                if (isReWrite || !System.IO.File.Exists(myCollectionPath))
                {
                    try
                    {
                        // マイコレクションデータコンテナXMLドキュメントを新規作成
                        var xmlDocument = new XmlDocument();
                        // The root from CreatePresentationDocument carries the do-not-edit notice,
                        // and it is attached to the document only after its children are built.
                        var mainNode = Document.CreatePresentationDocument(xmlDocument, "このデータはマイコレクション設定のファイルです。直接編集は行わないでください。");
                        var myCollectionNode = xmlDocument.CreateElement("mycollection");
                        {
                            // フォルダノードを追加
                            for (var index = 1; index <= 3; index++)
                            {
                                // フォルダ名作成
                                var directoryNode = xmlDocument.CreateElement("directory");
                                directoryNode.SetAttribute("kind", "directory");
                                directoryNode.SetAttribute("name", "フォルダー" + index);
                                directoryNode.SetAttribute("readonly", "False");
                                directoryNode.SetAttribute("isselected", "False");

                                myCollectionNode.AppendChild(directoryNode);
                            }
                        }
                        mainNode.AppendChild(myCollectionNode);
                        // The root is appended last, so the document has its root element in place
                        // before Save.
                        xmlDocument.AppendChild(mainNode);

                        // 文書に保存
                        if (Document.Save(xmlDocument, myCollectionPath) == false)
                        {

                            // The constructor treats null as a missing file and disables the tree,
                            // the list and the option button.
                            MessageBoxEx.Show(this, "マイコレクション設定ファイルの作成に失敗しました。", System.Windows.MessageBoxButton.OK, MessageBoxImage.Warning, System.Windows.MessageBoxResult.Cancel);
                            return null;
                        }
                    }
                    catch
                    {
                        MessageBoxEx.Show(this, "マイコレクション設定ファイルの作成に失敗しました。", System.Windows.MessageBoxButton.OK, MessageBoxImage.Warning, System.Windows.MessageBoxResult.Cancel);
                        return null;
                    }
                }
            }
            else
            {
                // マイコレクション情報ファイルの作成に失敗

                MessageBoxEx.Show(this, "マイコレクション設定ファイルの作成に失敗しました。", System.Windows.MessageBoxButton.OK, MessageBoxImage.Warning, System.Windows.MessageBoxResult.Cancel);
                return null;
            }
            #endregion
            return myCollectionPath;
        }

        /// <summary>
        /// 選択しているフォルダツリーのアイテムに書籍データを反映
        /// </summary>
        /// <param name="sender">イベント発生者</param>
        /// <param name="e">イベント起動</param>
        private void listBoxItemRelation_Selected(object sender, RoutedEventArgs e)
        {
            //マイコレクションフォルダツリーのデータソース取得
            XmlDataProvider myCollectionData = (XmlDataProvider)Resources["myCollectionData"];

            // Document is null when the constructor returned early because no file path was
            // available.
            if (myCollectionData.Document != null)
            {
                //選択しているアイテムがある場合
                TreeViewItem selectItem = Dorlania.CYTETEC.Common.Object.Control.SearchSelectItem(MyCollectionTree);
                // Clearing the tree selection raises SelectedItemChanged with no selected item,
                // which MyCollectionTree_SelectedItemChanged ignores, so the page filter below is
                // not overwritten.
                if (selectItem != null)
                {
                    //選択しているアイテムを解除
                    selectItem.IsSelected = false;
                }

                //特定の書籍で使用しているフォルダのみを読み込む
                this.setSelectedPageData();
            }
        }

        /// <summary>
        /// 選択しているフォルダツリーのアイテムに書籍データを反映
        /// </summary>
        /// <param name="sender">イベント発生者</param>
        /// <param name="e">イベント起動</param>
        private void MyCollectionTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Choosing a folder clears the relation list's selection, so choosing the relation
            // entry again later raises Selected once more and restores the page filter.
            if (MyCollectionTree.SelectedItem != null)
            {
                //表示中のページの選択を解除
                lisBoxRelation.SelectedIndex = -1;

                //アイテムの各アイテム選択時の変化イベント処理
                this.updateListView();
            }

        }
        #endregion

        #region プライベートメソッド
        /// <summary>
        /// 選択しているページの情報取得
        /// </summary>
        private void setSelectedPageData()
        {
            //マイコレクションフォルダツリーのデータソース取得
            XmlDataProvider myCollectionData = (XmlDataProvider)Resources["myCollectionData"];

            // Does nothing when the constructor returned early and the provider has no document.
            if (myCollectionData.Document != null)
            {

                //お気に入りデータ要素の中で、開いた書籍を参照している場合
                //可能性１：右ページの値は0
                //可能性２：一覧ページの値は最後ページため、結果は右ページの値は0
                string xpath = "//item[./relatedpage/@bookid='"+bookSettingData.BookId+ "'][./relatedpage/@pageno='" + this.leftPageNo + "' or ./relatedpage/@pageno='" + this.rightPageNo + "']";
                // Both predicates look at any relatedpage child on their own, so one relatedpage
                // can match the book and another can match the page. For BookId B1, left page 4
                // and right page 5, the query matches each item with a relatedpage bookid of B1
                // and a relatedpage pageno of 4 or 5, anywhere in the document.
                var foundItemNodes = myCollectionData.Document.DocumentElement.SelectNodes(xpath);

                //検索結果の要素がある場合
                if (foundItemNodes != null)
                {
                    // データソース
                    Binding favoriteBinding = new Binding();
                    favoriteBinding.Source = foundItemNodes;
                    // Rebinding replaces whatever list was shown before, such as a folder's items,
                    // and Refresh redraws the current items.
                    this.ListViewItemPreview.SetBinding(ListView.ItemsSourceProperty, favoriteBinding);
                    this.ListViewItemPreview.Items.Refresh();
                }
            }
        }

        /// <summary>
        /// 選択している各アイテムの内容に更新
        /// </summary>
        private void updateListView()
        {
            //フォルダのノード取得の場合
            XmlElement element = this.MyCollectionTree.SelectedItem as XmlElement;
            if (element != null)
            {
                // Only the item elements directly under the selected element are listed; items in
                // nested elements are not.
                XmlNodeList favoriteNodes = element.SelectNodes("item");

                // データソース
                Binding favoriteBinding = new Binding();
                favoriteBinding.Source = favoriteNodes;
                // The new binding replaces the page-related list set by setSelectedPageData, so
                // the list now follows the tree selection.
                this.ListViewItemPreview.SetBinding(ListView.ItemsSourceProperty, favoriteBinding);
            }
        }
        #endregion
    }

}
