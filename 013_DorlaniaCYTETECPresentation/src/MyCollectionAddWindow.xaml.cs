/*
 * Registers one piece of content as a new item inside a folder of the user's collection XML file.
 * The constructor finds the collection file through checkFavoriteFile, creating it if absent, and
 * loads it. If the load fails, it regenerates the file and tries once more. It then copies the
 * loaded document into the XmlDataProvider document that the tree binds to, and sets isselected to
 * False on every directory. Window_Loaded builds a MyCollection helper over that bound document
 * and fills the text boxes. It also fills the book combo box from presentation.xml. Most tree and
 * list events are forwarded to that helper. Saving checks the input and appends an item element
 * under the selected folder. It then copies the whole bound document into
 * defaultMyCollectionDocument, writes it to the file and closes the window.
 */
namespace Dorlania.CYTETEC.Presentation
{
    #region using...

    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Xml;
    using System.Windows.Threading;

    using Dorlania.CYTETEC.Presentation.Common;
    using Dorlania.CYTETEC.Presentation.Classes;
    using Dorlania.CYTETEC.Presentation.Common.Book;
    using Dorlania.CYTETEC.Common.IO;
    using Dorlania.CYTETEC.Common.Xml;
    using Dorlania.CYTETEC.Presentation.Common.Xml;
    using Dorlania.CYTETEC.Common.Object;
    using Dorlania.CYTETEC.Presentation.Common.Check;
    using Dorlania.CYTETEC.Presentation.Common.Tool;

    #endregion

	public partial class MyCollectionAddWindow : Window
    {

        #region フィールド

        /// <summary>ドラッグ＆ドロップ時の要素が一覧と、ツリーのどちらかを確保するところ</summary>
        enum dragItemKind
        {
            NONE,   // ドラッグされていない
            LIST,   // 一覧からのドラッグ
            TREE    // ツリーからのドラッグ
        }

        /// <summary>
        /// Path returned by checkFavoriteFile; null or empty disables the folder tree and the save
        /// button, otherwise it is where createItem writes the document.
        /// </summary>
        private string myCollectionDocumentPath;

        /// <summary>マイコレクションのファイルのドキュメント格納用</summary>
        private XmlDocument defaultMyCollectionDocument;

        /// <summary>マイコレクションの情報を取得するためのXmlDataProviderのインスタンス</summary>
        private XmlDataProvider xmlMyCollectionData;

        /// <summary>マイコレクションを封じ込めているクラスのインスタンス</summary>
        private MyCollection myCollectionClass;

        /// <summary>書籍設定情報</summary>
        private BookSettingData bookSettingData;

        /// <summary>ページ番号</summary>
        private int pageNo;

        /// <summary>登録するコンテンツのデータ</summary>
        private string contentData;


        /// <summary>登録するコンテンツのファイル名</summary>
        private string contentName;

        /// <summary>
        /// When non-empty, this becomes the initial display name; otherwise the file name of
        /// contentName without its extension is used.
        /// </summary>
        private string contentTitle;

        /// <summary>
        /// When non-empty, saving stores the constructor's page number as the item's data instead
        /// of the data text box, and adds a coordinates attribute to the item.
        /// </summary>
        private string coordinates;

        /// <summary>初期起動時のエラーフラグ</summary>
        private bool isError;

        #endregion


        #region コンストラクタ

        /// <summary>
        /// マイコレクションアイテム登録ウィンドウクラスのコンストラクタ
        /// </summary>
        /// <param name="bookSettingData">書籍設定情報</param>
        /// <param name="pageNo">ページ番号</param>
        /// <param name="contentData">ファイルのデータ</param>
        /// <param name="contentName">ファイル名</param>
        /// <param name="contentTitle">コンテンツのタイトル</param>
        /// <param name="coordinates">座標</param>
        public MyCollectionAddWindow(BookSettingData bookSettingData, int pageNo, string contentData, string contentName = "", string contentTitle = "", string coordinates = "")
        {
            // Windows のデザイナーが必要とする呼び出しです。
            InitializeComponent();

            // Kept in fields because Window_Loaded fills the text boxes from them and
            // buttonSave_Click and createItem read them again when saving.
            this.bookSettingData = bookSettingData;
            this.pageNo = pageNo;
            this.contentName = contentName;
            this.contentTitle = contentTitle;
            this.contentData = contentData;
            this.coordinates = coordinates;

            // マイコレクションの情報を取得するプロバイダを、windowリソースから取得
            this.xmlMyCollectionData = (XmlDataProvider)this.Resources["myCollectionData"];

            // マイコレクションのファイルのパスを取得
            this.myCollectionDocumentPath = this.checkFavoriteFile(this.bookSettingData, false);

            // マイコレクションのファイルがない
            if (string.IsNullOrEmpty(this.myCollectionDocumentPath))
            {
                // マイコレクションのツリーの操作を行えなくする
                this.borderFolderTree.IsEnabled = false;
                // 保存ボタンの操作を行えなくする
                this.buttonSave.IsEnabled = false;
            }
            // マイコレクションのファイルがある
            else
            {
                // ファイルのドキュメントを格納するインスタンスを生成
                this.defaultMyCollectionDocument = new XmlDocument();
                // With no resolver, Load does not fetch external resources such as a DTD or
                // entities that the file refers to.
                this.defaultMyCollectionDocument.XmlResolver = null;

                // Any exception from this first load, such as a malformed or unreadable file, goes
                // to the catch below, which reports it and rebuilds the file.
                try
                {
                    // マイコレクションのファイルのドキュメントを格納する
                    this.defaultMyCollectionDocument.Load(this.myCollectionDocumentPath);
                }

                catch
                {
                    // ファイル取得の失敗メッセージ表示
                    MessageBoxEx.Show(this, "マイコレクションの情報取得に失敗しました。");

                    // Passing true overwrites the file with the default three-folder document, so
                    // its previous contents are discarded before the second load; if
                    // checkFavoriteFile returns null here, Load is given a null path and throws
                    // into the inner catch.
                    try
                    {
                        // ファイルを強制的に修復
                        this.myCollectionDocumentPath = this.checkFavoriteFile(this.bookSettingData, true);

                        // ファイルのドキュメントを格納するインスタンスを生成
                        this.defaultMyCollectionDocument = new XmlDocument();
                        this.defaultMyCollectionDocument.XmlResolver = null;

                        // 修復したマイコレクションのファイルのドキュメントを格納する
                        this.defaultMyCollectionDocument.Load(this.myCollectionDocumentPath);
                    }

                    catch
                    {
                        // Window_Loaded reads this flag and closes the window; returning here also
                        // skips assigning the bound document and marking the directories.
                        this.isError = true;
                        return;
                    }
                }

                // ツリー用のXmlドキュメントを格納するためのインスタンスの生成
                var myCollectionDoc = new XmlDocument();

                // XMLの内容をマイコレクションのXMLドキュメントに追加
                myCollectionDoc.LoadXml(this.defaultMyCollectionDocument.InnerXml);

                // マイコレクションのデータの時、新たにマイコレクションのドキュメントを作成して、そこに格納
                this.xmlMyCollectionData.Document = myCollectionDoc;

                // マイコレクション下の全てのディレクトリーのXmlNodeListを取得
                XmlNodeList directorys = this.xmlMyCollectionData.Document.SelectNodes("//directory");

                // The bound document is a separate copy made from InnerXml, so tree changes do not
                // touch defaultMyCollectionDocument until createItem copies them back. Every
                // directory at any depth is given isselected False, the same value the default
                // file writes, so the tree opens with no folder marked.
                if (directorys != null)
                {
                    // すべてのディレクトリにisselectedを追加して、False扱いに
                    Dorlania.CYTETEC.Common.Xml.Attribute.AddAttributeData(directorys, "isselected", bool.FalseString);
                }
            }
        }

        #endregion

        #region 各種イベントハンドラ

        /// <summary>
        /// ウィンドウのロードイベント
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // 初期起動時のエラーフラグがTrue
            if (this.isError)
            {
                // isError is true only when both the first load and the load after rebuilding
                // failed in the constructor.
                this.Close();
            }

            // マイコレクションクラスのインスタンスを生成
            this.myCollectionClass = new MyCollection(this, xmlMyCollectionData.Document, this.MyCollectionTree, this.listBoxItemRootItem, null);

            // アイテムのデータをテキストボックスにバインド
            this.textBoxNewItemData.Text = this.contentData;
            // ページ番号をテキストボックスにバインド
            this.textBoxPageNo.Text = this.pageNo.ToString();
            // コンテンツ名をテキストボックスにバインド
            this.textBoxNewItemName.Text = string.IsNullOrEmpty(this.contentTitle) ? System.IO.Path.GetFileNameWithoutExtension(this.contentName) : this.contentTitle;

            // データフォルダーのパスを取得
            string pathArray = Path.CombinePath(true, new System.IO.DirectoryInfo(InitializePresentation.ExePath).Parent.Parent.FullName, "Data");

            // プレゼンテーションファイルのパス取得
            string presentationPath = Path.CombinePath(true, pathArray, "presentation.xml");
            // インストールパッケージリストのパス取得
            string packageListPath = Path.CombinePath(true, pathArray, "inst_package.xml");

            // プレゼンテーションファイルのパスが取得出来た時
            if (!string.IsNullOrEmpty(presentationPath))
            {
                // バインド情報を格納するインスタンスの生成
                Binding binding = new Binding();

                // ファイルのドキュメントを格納するインスタンスの生成
                XmlDocument document = new XmlDocument();
                // Same resolver setting as for the collection file, applied to presentation.xml.
                document.XmlResolver = null;

                // A failed load reports the error and asks the window to close.
                try
                {
                    // ファイルのドキュメントを格納する
                    document.Load(presentationPath);
                }

                catch
                {
                    // ファイル取得の失敗メッセージ表示
                    MessageBoxEx.Show(this, "書籍の一覧の取得に失敗しました。");

                    this.Close();
                }

                // インストールパッケージリストのチェック
                InstallCheck.CheckInstallPacageList(document, packageListPath);

                // 書籍の一覧を格納するドキュメントの生成
                XmlDocument booksDocument = new XmlDocument();

                // ドキュメントのフラグメントを格納するインスタンスの生成
                var fragment = booksDocument.CreateDocumentFragment();

                // Every book element at any depth of presentation.xml, read after
                // CheckInstallPacageList has been given the document.
                XmlNodeList bookNodeList = document.SelectNodes("//book");

                // The one fragment is reused: here it holds an empty books element, which becomes
                // booksDocument's document element when appended.
                fragment.InnerXml = "<books />";

                // Appending a fragment moves its children into the target and leaves the fragment
                // empty, so it can be filled again in the loop.
                booksDocument.AppendChild(fragment);

                foreach (XmlElement item in bookNodeList)
                {
                    // Each book is copied by re-parsing its OuterXml into the fragment, because a
                    // node that belongs to another XmlDocument cannot be appended directly.
                    fragment.InnerXml = item.OuterXml;
                    booksDocument.DocumentElement.AppendChild(fragment);
                }

                // 表示に必要なキー情報を持つXElementの生成
                var basis = System.Xml.Linq.XElement.Parse(booksDocument.DocumentElement.OuterXml);

                if (basis != null)
                {
                    // Stays null when no book matches, and then the combo box gets no preselected
                    // item.
                    System.Xml.Linq.XElement element = null;

                    try
                    {
                        // First throws when no book's directory attribute equals
                        // BookDirectoryPath, and .Value throws when a book has no directory
                        // attribute. Both cases show the message and leave element null. For
                        // example, with books whose directories are A and B and a current book C,
                        // the message appears and nothing is preselected.
                        element = basis.Elements("book").Where(target => target.Attribute("directory").Value == this.bookSettingData.BookDirectoryPath).First();
                    }

                    catch
                    {
                        MessageBoxEx.Show(this, "書籍の一覧の取得に失敗しました。");
                    }

                    // A failure while binding is reported but does not close the window; the name
                    // and page fields stay usable.
                    try
                    {
                        // 書籍の表示が出来る物だけを抽出したXElement
                        var elements = from target in basis.Elements("book") select target;

                        if (elements != null)
                        {
                            // Distinct keeps the first book of each group that BookIDComparere
                            // treats as equal. It runs lazily, when the binding enumerates the
                            // source.
                            binding.Source = elements.Distinct(new BookIDComparere());
                            // buttonSave_Click later reads the chosen book back as an XElement
                            // from SelectedItem, because this source is a sequence of XElement.
                            this.comboBoxPage.SetBinding(ComboBox.ItemsSourceProperty, binding);
                            this.comboBoxPage.Items.Refresh();

                            if (element != null)
                            {
                                // element and the bound items come from the same basis tree, so
                                // the selection matches a combo item by reference, unless Distinct
                                // dropped that very instance as a duplicate of an earlier book.
                                this.comboBoxPage.SelectedItem = element;
                            }
                        }
                    }

                    catch
                    {
                        MessageBoxEx.Show(this, "書籍の一覧の取得に失敗しました。");
                    }
                }
            }

            // テキストボックスにフォーカス
            this.textBoxNewItemName.Focus();
            // テキストボックス内の文字列の選択
            this.textBoxNewItemName.SelectAll();
        }

        /// <summary>
        /// ウィンドウのクローズイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void Window_Closed(object sender, EventArgs e)
        {
            // ウィンドウのオーナーが存在する時
            if (this.Owner != null)
            {
                // 全画面内コンテンツ再生ウィンドウの時
                if (this.Owner is Html5CanvasViewWindow)
                {
                    // 再生していたコンテンツのウィンドウをアクティブにする
                    (this.Owner as Html5CanvasViewWindow).ContentViewWindow.Activate();

                    // 再生していた全画面内コンテンツ再生ウィンドウを使用可能にする
                    (this.Owner as Html5CanvasViewWindow).ContentViewWindow.IsEnabled = true;
                }

                else
                {
                    // マイコレクション追加ボタンがクリックされたコンテンツのウィンドウをアクティブにする
                    this.Owner.Activate();

                    // マイコレクション追加ボタンがクリックされたコンテンツのウィンドウを使用可能にする
                    this.Owner.IsEnabled = true;
                }
            }
        }

        #region 閉じる

        /// <summary>
        /// 閉じるボタンのクリックイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            // ウィンドウ終了
            this.Close();
        }

        #endregion

        #region ウィンドウドラッグ移動

        /// <summary>
        /// ウィンドウのマウス左ボタンダウンイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ウィンドウドラッグ移動
            this.DragMove();
        }

        #endregion

        #region テキスト入力欄の操作一括処理

        #region プレビューキーダウン

        /// <summary>
        /// エディットコントロールのプレビューキーダウンイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void textBlockEdit_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // myCollectionClass is assigned in Window_Loaded, so every forwarding handler in this
            // class relies on the window having loaded.
            this.myCollectionClass.textEdit_PreviewKeyDown(sender, e);
        }

        #endregion

        #region フォーカス消失

        /// <summary>
        /// エディットコントロールのフォーカス消失イベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void textBlockEdit_LostFocus(object sender, RoutedEventArgs e)
        {
            this.myCollectionClass.textEdit_LostFocus(sender, e);
        }

        #endregion

        #endregion

        #region ディレクトリー操作

        #region 追加

        /// <summary>
        /// フォルダーの追加ボタンのクリックイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void buttonNewDirectory_Click(object sender, RoutedEventArgs e)
        {
            // 新しいフォルダーの作成
            this.createDirectory("新しいフォルダー");
        }

        /// <summary>
        /// フォルダーの作成メニューのクリックイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void menuItemNewDirectory_Click(object sender, RoutedEventArgs e)
        {
            // 新しいフォルダーの作成
            this.createDirectory("新しいフォルダー");
        }

        #endregion

        #region 名称変更

        /// <summary>
        /// フォルダーの名称変更メニューのクリックイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void menuItemTreeRenameDirectory_Click(object sender, RoutedEventArgs e)
        {
            // 名称変更
            this.myCollectionClass.RenameDirectory_Click(sender);
        }

        #endregion

        #region 削除

        /// <summary>
        /// フォルダーの削除ボタンのクリックイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void buttonDeleteDirectory_Click(object sender, RoutedEventArgs e)
        {
            // 削除メソッドの呼び出し
            this.deleteDirectory();
        }

        /// <summary>
        /// フォルダーの削除メニューのクリックイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void menuItemTreeDelDirectory_Click(object sender, RoutedEventArgs e)
        {
            // 削除メソッドの呼び出し
            this.deleteDirectory();
        }

        #endregion

        #region ディレクトリー操作部の各種の処理メソッド

        #region createDirectoryメソッド

        /// <summary>
        /// フォルダーの作成メソッド
        /// </summary>
        /// <param name="newTitle">フォルダーの名称</param>
        private void createDirectory(string newTitle)
        {
            // フォルダーの作成
            this.myCollectionClass.CreateDirectory(newTitle);
        }

        #endregion

        #region 削除メソッド

        /// <summary>
        /// 削除処理を行うメソッド
        /// </summary>
        private void deleteDirectory()
        {
            // 削除
            this.myCollectionClass.DeleteDirectory();
        }

        #endregion

        #endregion

        #endregion

        #region マイコレクション {アイテム親インスタンスの処理}

        #region 選択イベント

        /// <summary>
        /// マイコレクションのアイテム親インスタンスの選択イベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void listBoxItemRootItem_Selected(object sender, RoutedEventArgs e)
        {
            // マイコレクションツリーがnullでない時
            if (this.MyCollectionTree != null)
            {
                // ツリーで選択済みのアイテムを取得
                var treeViewItem = Dorlania.CYTETEC.Common.Object.Control.SearchSelectItem(this.MyCollectionTree);

                // ツリーの選択が取得出来た時
                if (treeViewItem != null)
                {
                    // ツリーでの選択解除
                    treeViewItem.IsSelected = false;
                    // マイコレクションのアイテム親インスタンスを選択した
                    this.myCollectionClass.RootItem_Selected(this.buttonNewDirectory, this.buttonDeleteDirectory);
                }
            }
        }

        #endregion

        #region ドロップイベント

        /// <summary>
        /// マイコレクションのアイテム親インスタンスのドロップイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void listBoxItemRootItem_Drop(object sender, DragEventArgs e)
        {
            // ドロップ時の処理
            this.myCollectionClass.RootItem_Drop(e);
        }

        #endregion

        #region ドラッグエンターイベント

        /// <summary>
        /// マイコレクションのアイテム親インスタンスのドラッグエンターイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void listBoxItemRootItem_DragEnter(object sender, DragEventArgs e)
        {
            // ドラッグエンター時の処理
            this.myCollectionClass.RootItem_DragEnter(sender, e);
        }

        #endregion

        #region ドラッグリーブイベント

        /// <summary>
        /// マイコレクションのアイテム親インスタンスのドラッグリーブイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void listBoxItemRootItem_DragLeave(object sender, DragEventArgs e)
        {
            // ドラッグリーブ時の処理
            this.myCollectionClass.RootItem_DragLeave();
        }

        #endregion

        #endregion

        #region ディレクトリーツリー【各種イベントの操作を封じ込めているメソッドの呼び出し】

        #region マウスのイベント

        #region マイコレクションのツリーのプレビューマウスルフトダウンイベント

        /// <summary>
        /// マイコレクションのツリーのプレビューマウスルフトダウンイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void MyCollectionTree_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // ツリーで選択済みのアイテムを取得
            var treeViewItem = Dorlania.CYTETEC.Common.Object.Control.SearchSelectItem(this.MyCollectionTree);

            // Preview events tunnel before the clicked element's own handlers run, so any rename
            // in progress on the selected tree item is ended before the click changes anything.
            if (treeViewItem != null)
            {
                // アイテムの編集を終了
                this.myCollectionClass.ChangeEditableModeTreeText(treeViewItem, false);
            }
        }


        #endregion

        #region 選択変更イベント

        /// <summary>
        /// マイコレクションのツリーの選択が変更されたイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void MyCollectionTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // listBoxItemRootItem_Selected clears the tree's selection, which raises this event
            // with NewValue null while the list holds a selection. Returning keeps the root item
            // selected and skips the folder-selection handling.
            if (e.NewValue == null && this.listBoxRoot.SelectedItem != null)
            {
                // Without this return, the list selection would be cleared right after the user
                // picked the root item.
                return;
            }
            // 一覧側が選択されている時
            if (this.listBoxRoot.SelectedItem != null)
            {
                // 一覧の選択を解除
                this.listBoxRoot.SelectedIndex = -1;
            }

            // ツリーが選択された時の処理
            this.myCollectionClass.Directory_SelectedItemChanged(this.buttonDeleteDirectory, this.buttonNewDirectory);
        }

        #endregion

        #region マイコレクションの情報の一覧のプレビューマウスダウンイベント

        /// <summary>
        /// マイコレクションの情報の一覧のプレビューマウスダウンイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void Grid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ツリーで選択済みのアイテムを取得
            var treeViewItem = Dorlania.CYTETEC.Common.Object.Control.SearchSelectItem(this.MyCollectionTree);

            // Clicking anywhere in the grid likewise ends any rename in progress on the selected
            // tree item.
            if (treeViewItem != null)
            {
                // アイテムの編集を終了
                this.myCollectionClass.ChangeEditableModeTreeText(treeViewItem, false);
            }
        }

        #endregion

        #endregion

        #region ドラッグエンターイベント

        /// <summary>
        /// マイコレクションのツリーのドラッグエンターイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void MyCollectionTreeItem_DragEnter(object sender, DragEventArgs e)
        {
            // ドラッグエンター時の処理
            this.myCollectionClass.Directory_DragEnter(e);
        }

        #endregion

        #region ドラッグリーブイベント

        /// <summary>
        /// マイコレクションのツリーのドラッグリーブイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void MyCollectionTreeItem_DragLeave(object sender, DragEventArgs e)
        {
            // ドラッグリーブ時の処理
            this.myCollectionClass.Directory_DragLeave();
        }

        #endregion

        #region ドロップイベント

        /// <summary>
        /// マイコレクションのツリーのドロップイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void MyCollectionTreeItem_Drop(object sender, DragEventArgs e)
        {
            // ドロップ時の処理
            this.myCollectionClass.Directory_Drop(sender, e);
        }

        #endregion

        #region プレビューマウスイベント

        #region プレビューマウスルフトダウンイベント

        /// <summary>
        /// マイコレクションのツリーのルフトダウンイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void MyCollectionTreeItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // マウス左ボタンダウン時の処理
            this.myCollectionClass.Directory_PreviewMouseLeftButtonDown(sender, e);
        }

        #endregion

        #region プレビューマウスムーブイベント

        /// <summary>
        /// マイコレクションのツリーのプレビューマウスムーブイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void MyCollectionTreeItem_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // マウスの移動時のイベント処理
            this.myCollectionClass.Directory_PreviewMouseMove(sender, e);
        }

        #endregion

        #region クエリーコンティニュードラッグイベント

        /// <summary>
        /// マイコレクションのツリーのクエリーコンティニュードラッグイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void MyCollectionTreeItem_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // カーソル消去
            this.myCollectionClass.Directory_QueryContinueDrag();
        }

        #endregion

        #region プレビューライトクリックイベント

        /// <summary>
        /// マイコレクションのツリーのプレビューライトクリックイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void MyCollectionTreeItem_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // マイコレクション右クリック時の処理
            this.myCollectionClass.Directory_PreviewMouseRightButtonDown(sender);
        }

        #endregion

        #endregion

        #region マウスダブルクリックイベント

        /// <summary>
        /// マイコレクションのツリーのマウスダブルクリックイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void MyCollectionTreeItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // ツリーのマウスダブルクリックイベント処理
            this.myCollectionClass.Directory_MouseDoubleClick(sender, e);
        }

        #endregion

        #region プレビューキーダウンイベント

        /// <summary>
        /// マイコレクションのツリーのプレビューキーダウンイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void MyCollectionTreeItem_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // プレビューキーダウンイベント処理
            this.myCollectionClass.Directory_PreviewKeyDown(e);
        }

        #endregion

        #endregion

        #region 保存

        /// <summary>
        /// 保存ボタンのクリックイベントの処理を行うメソッド
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントのデータ</param>
        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {

            // This local shadows the pageNo field. TryParse sets it to 0 on failure, so when the
            // page option is off and the text is not a number (for example "abc"), saving goes on
            // with 0.
            int pageNo = 0;

            // マイコレクションのアイテム親インスタンスの情報が選択されている時
            if (this.listBoxItemRootItem.IsSelected)
            {
                // アイテム親インスタンスが選択されたときのメッセージ表示
                MessageBoxEx.Show(this, "\"マイコレクション\"フォルダーにはアイテムの登録はできません。\n作成済みのフォルダーを選択するか、追加ボタンを押して\n新しいフォルダーを作成してください。");

                // The root item stands for the collection itself, and createItem only places items
                // under folder elements.
                return;
            }

            // 新たに追加する要素の名称が空欄
            if (string.IsNullOrEmpty(this.textBoxNewItemName.Text))
            {
                // 表示名が未入力の時のメッセージ表示
                MessageBoxEx.Show(this, "アイテムの表示名は必ず入力して下さい。");

                // Only an empty name is rejected; a name made only of spaces passes.
                return;
            }

            // ページ番号の入力欄の要素が数字に変換出来ない時かつ、ページ番号を設定する状態になっている時
            if (!int.TryParse(textBoxPageNo.Text, out pageNo) && this.radioButtonYes.IsChecked == true)
            {
                // ページ番号が正しくない時のメッセージ表示
                MessageBoxEx.Show(this, "ページ番号を正しく入力してください。");

                // Focus returns to the page field so the user can correct it; the window stays
                // open.
                this.textBoxPageNo.Focus();

                return;
            }


            // The kind attribute is "file" when the window was opened without a content name, and
            // "contentname" otherwise.
            string kind = string.IsNullOrEmpty(this.contentName) ? "file" : "contentname";
            // Stays empty unless the page option is on and the selected book has an id attribute.
            // An empty value makes createItem skip the relatedpage child. This id can differ from
            // bookSettingData.BookId, which createItem always writes to the item's own bookid
            // attribute.
            string bookId = "";

            // ページ番号を設定する状態になっている時
            if (this.radioButtonYes.IsChecked == true)
            {
                // The combo box source is a sequence of XElement, so the cast gives the book
                // element or null when nothing is selected.
                var buttonElement = (this.comboBoxPage.SelectedItem as System.Xml.Linq.XElement);

                if (buttonElement != null)
                {
                    // 書籍IDのアトリビュートを取得
                    var element = buttonElement.Attribute("id");

                    if (element != null && element.Value != null)
                    {
                        bookId = element.Value;
                    }
                }
            }


            // Without coordinates, the data text box, which the user may have edited, becomes the
            // data. With coordinates, the data is the page number given to the constructor. For
            // example, a window opened with page 12 and coordinates stores "12" even if the page
            // field was changed to 15, while relatedpage then records 15.
            if (string.IsNullOrEmpty(this.coordinates))
            {
                // ツリー上のアイテムの登録メソッドを呼び出し
                this.createItem(this.textBoxNewItemName.Text, kind, this.textBoxNewItemData.Text, bookId, pageNo);
            }
            else
            {
                // ツリー上のアイテムの登録メソッドを呼び出し
                this.createItem(this.textBoxNewItemName.Text, kind, this.pageNo.ToString(), bookId, pageNo);
            }


        }

        #region マイコレクションアイテム登録

        /// <summary>
        /// マイコレクションのツリー上にアイテムを登録するメソッド
        /// </summary>
        /// <param name="newTitle">表示名</param>
        /// <param name="itemKind">アイテムの種類</param>
        /// <param name="data">データ</param>
        /// <param name="bookId">関連ページの書籍ID</param>
        /// <param name="pageNo">関連ページのページ番号</param>
        private void createItem(string newTitle, string itemKind, string data, string bookId, int pageNo)
        {
            // 選択されているツリーを取得
            XmlElement selectedElement = this.MyCollectionTree.SelectedItem as XmlElement;

            // 選択しているツリーがない時
            if (selectedElement == null)
            {
                // Nothing is saved and the window stays open when the tree has no selection.
                return;
            }

            // ツリーにアイテムが選択されている時
            if (selectedElement.Name == "item")
            {
                // 親ディレクトリを取得
                selectedElement = selectedElement.ParentNode as XmlElement;

                // 親ディレクトリがない時
                if (selectedElement == null)
                {
                    // When an item element is selected, the new item is added as its sibling under
                    // the item's parent folder.
                    return;
                }
            }

            // 選択しているツリーのドキュメントを取得し格納するインスタンスの生成
            XmlDocument doc = selectedElement.OwnerDocument;

            // アイテムのファイルを新規要素に格納
            XmlElement item = doc.CreateElement("item");

            // アイテムの種類のアトリビュートの追加
            item.SetAttribute("kind", itemKind);

            // 名称のアトリビュートの追加
            item.SetAttribute("name", newTitle);
            // 表示するデータの記録場所のアトリビュートの追加
            item.SetAttribute("data", data);

            // コンテンツ名のアトリビュートの追加
            item.SetAttribute("contentname", this.contentName);

            // 書籍内コンテンツであることを示すアトリビュートの追加
            item.SetAttribute("sukencontent", bool.TrueString);


            // 書籍IDのアトリビュートの追加
            item.SetAttribute("bookid", this.bookSettingData.BookId);

            // The coordinates attribute is written only when the window was opened with
            // coordinates, matching the choice of data made in buttonSave_Click.
            if (!string.IsNullOrEmpty(this.coordinates))
            {
                // アイテムの座標アトリビュートの追加
                item.SetAttribute("coordinates", this.coordinates);
            }



            // 書籍IDが格納されている時
            if (!string.IsNullOrEmpty(bookId))
            {
                // 関連ページを格納するエレメントの作成
                var relatedpageElement = doc.CreateElement("relatedpage");

                // relatedpageに書籍IDのアトリビュートを追加
                relatedpageElement.SetAttribute("bookid", bookId);

                // relatedpageにページ番号のアトリビュートを追加
                relatedpageElement.SetAttribute("pageno", pageNo.ToString());

                // itemの子要素にrelatedpageエレメントを追加
                item.AppendChild(relatedpageElement);

            }

            // アイテムの新規登録処理
            selectedElement.AppendChild(item);

            // ドキュメントを復元操作用に格納
            this.defaultMyCollectionDocument.LoadXml(this.xmlMyCollectionData.Document.InnerXml);

            // 保存に失敗した時
            if (!Document.Save(this.defaultMyCollectionDocument, this.myCollectionDocumentPath))
            {
                // 登録失敗のメッセージ表示
                MessageBoxEx.Show(this, "アイテムの登録に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            // The whole bound document is copied into defaultMyCollectionDocument and written, so
            // other changes made to it through the tree in this window are saved with the new
            // item. The window closes after a failed save too; the warning is shown first.
            this.Close();

        }

        #endregion

        #region マイコレクションの設定ファイルのチェックメソッド

        /// <summary>
        /// マイコレクションの設定ファイルのチェックメソッド
        /// </summary>
        /// <param name="bookSettingData">書籍設定情報</param>
        /// <param name="isReWrite">上書きするかどうか</param>
        /// <returns>失敗の場合は、nullを返します。</returns>
        private string checkFavoriteFile(BookSettingData bookSettingData, bool isReWrite)
        {
            // ファイルのパスを格納するインスタンスの生成
            var innerRelativePath = Path.CombinePath(false, InitializePresentation.DataSavePath, "mycollection.xml");

            // innerRelativePathがnull出ない時
            if (innerRelativePath != null)
            {
                // isReWriteがTrue もしくは、myCollectionファイルがない時
                if (isReWrite == true || !System.IO.File.Exists(innerRelativePath))
                {
                    // ファイルを書き込む為の処理
                    try
                    {
                        // ドキュメントを格納するインスタンスの生成
                        XmlDocument doc = new XmlDocument();

                        // ドキュメントの最上位要素を格納するインスタンスの生成
                        var DocumentTree = Document.CreatePresentationDocument(doc, "このデータはマイコレクション設定のファイルです。直接編集は行わないでください。");

                        // ルート要素を格納するインスタンスの生成
                        var root = doc.CreateElement("mycollection");

                        // マイコレクションの親フォルダを3つ作成して、データの初めに書き込む処理
                        for (int i = 1; i <= 3; i++)
                        {
                            // 要素を格納するインスタンスの生成
                            var childElement = doc.CreateElement("directory");

                            // Each of the three default folders gets kind "directory", and i from
                            // 1 to 3 gives the names フォルダー1, フォルダー2 and フォルダー3.
                            childElement.SetAttribute("kind", string.Format("directory"));

                            // 名称のアトリビュートを追加
                            childElement.SetAttribute("name", string.Format("フォルダー{0}", i));

                            // 読み取り専用のアトリビュートを追加
                            childElement.SetAttribute("readonly", bool.FalseString);

                            // 選択状態のアトリビュートを追加
                            childElement.SetAttribute("isselected", bool.FalseString);

                            // 要素を追加
                            root.AppendChild(childElement);
                        }

                        // ルート要素を追加
                        DocumentTree.AppendChild(root);

                        // ドキュメントの追加
                        doc.AppendChild(DocumentTree);

                        // ファイルを保存出来なかった時
                        if (!Document.Save(doc, innerRelativePath))
                        {
                            // A failed write returns null. On the constructor's first call this
                            // disables the tree and save button; on the repair call the following
                            // Load fails and isError is set.
                            MessageBoxEx.Show(this, "マイコレクション設定ファイルの作成に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return null;
                        }
                    }
                    catch
                    {
                        // Any exception while building or writing the default document is reported
                        // the same way as a failed save.
                        MessageBoxEx.Show(this, "マイコレクション設定ファイルの作成に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return null;
                    }

                }
            }
            else
            {
                // Reached when no path could be combined from DataSavePath; the file is neither
                // checked nor created.
                MessageBoxEx.Show(this, "マイコレクション設定ファイルの作成に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return null;
            }

            // The path is returned both when the file already existed and when it was just
            // written. With isReWrite false an existing file is returned untouched, even if it
            // cannot be parsed, and the constructor's catch handles that case.
            return innerRelativePath;
        }
        #endregion
        #endregion
        #endregion
    }
}
