/*
 * Dialog that adds an item element under a folder element, or edits an existing item element, in
 * an XML tree held by the caller; the item kind is file, http or page. Related pages are edited in
 * a detached relatedpages holder created in Window_Loaded, and in edit mode they are moved there
 * from a clone. Only buttonNewItem_Click moves them onto the item, replacing its old relatedpage
 * children, so closing without registering leaves them unchanged. Window_Loaded also binds the
 * book list from presentation.xml, deduplicated by id, to the page combo box. Nothing is written
 * to disk here; the owner's XmlDocument is changed in place.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Data;
using System.Xml;
using System.Xml.Linq;

using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Common.IO;
using Dorlania.CYTETEC.Presentation.Common.Check;
using Dorlania.CYTETEC.Presentation.Common.Book;

namespace Dorlania.CYTETEC.Presentation {

    /// <summary>
    /// MyCollectionInputWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MyCollectionInputWindow : Window {

        // アイテム登録の成功を通知します
        public EventHandler NewItemAdd;
        public EventHandler ItemEdit;

        // newItemフラグはアイテム登録か編集のフラグ
        private Boolean newItem;
        /// <summary>
        /// Current book: its BookDirectoryPath is the fallback default in the combo box, and its
        /// BookName seeds names for page items.
        /// </summary>
        private BookSettingData bookSettingData;

        /// <summary>
        /// Page shown by the caller. A negative value leaves the page box blank in
        /// radiobuttonkind_Checked, and it is written as pageno on new items.
        /// </summary>
        private int pageNo = 0;
        /// <summary>
        /// In add mode, the folder that receives the new item, or an item whose parent does. In
        /// edit mode, the item rewritten in place. Its OwnerDocument creates every new element.
        /// </summary>
        private XmlElement selectedElement;

        /// <summary>
        /// Detached holder of the relatedpage elements being edited; its children reach the tree
        /// only on registration.
        /// </summary>
        private XmlElement createRelationElement = null; // 編集中関連ページ

        //  201408 コンストラクタ変更　ノードの下では無い時のノードが空対策
        public MyCollectionInputWindow(BookSettingData bookSettingData, int pageNo, TreeViewItem selectedFolderItem)
        {
            // Add mode expects the tree item's Header to be an XmlElement, because Window_Loaded
            // dereferences selectedElement.
            this.InitializeComponent();

            this.bookSettingData = bookSettingData;
            this.pageNo = pageNo;

            this.newItem = true;
            this.selectedElement = selectedFolderItem.Header as System.Xml.XmlElement;
        }

        public MyCollectionInputWindow(BookSettingData bookSettingData, int pageNo, XmlElement selectedItem)
        {
            this.InitializeComponent();
            this.pageNo = pageNo;
            this.bookSettingData = bookSettingData;

            // Edit mode keeps selectedItem as the target; editItem later overwrites its attributes
            // directly.
            this.newItem = false;
            this.selectedElement = selectedItem;

            // Each kind is checked before its text is filled, so the stored values overwrite the
            // defaults that radiobuttonkind_Checked writes; an unknown kind leaves every radio
            // button as it was.
            switch (selectedItem.GetAttribute("kind")) {
                case "file":
                    radioButtonFile.IsChecked = true;
                    textBoxNewItemData.Text = selectedItem.GetAttribute("data");
                    break;
                case "http":
                    radioButtonHttp.IsChecked = true;
                    textBoxNewItemData.Text = selectedItem.GetAttribute("data");
                    break;
                case "page":
                    radioButtonPage.IsChecked = true;
                    textBoxNewItemPage.Text = selectedItem.GetAttribute("data");
                    break;
            }
            this.textBoxNewItemName.Text = selectedItem.GetAttribute("name");
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {

            // プレゼンの編集を行う為のデータを設定
            // 関連付けるページを選択した際に新規で作成されるデータ
            createRelationElement = selectedElement.OwnerDocument.CreateElement("relatedpages");

            // 既存のアイテムの場合は、関連付けするページ情報があるかチェックして追加
            if (this.newItem == false) {
                // 編集のキャンセル用のコピー
                // 関連付けページの配列だけコピーして編集する
                XmlNode cloneSelectedElement = this.selectedElement.Clone();
                // Clone is deep, and the relative path selects only direct relatedpage children;
                // editing these copies leaves the real item untouched until registration.
                XmlNodeList relatedPage = cloneSelectedElement.SelectNodes("relatedpage");
                foreach (XmlNode node in relatedPage.Cast<XmlNode>().ToList()) {
                    // Appending moves each node out of the clone; the nodes are copied into a list
                    // first so moving them does not end the iteration.
                    this.createRelationElement.AppendChild(node);
                }
            }

            // 書籍リストからのデータバインド
            string strPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new string[] { new DirectoryInfo(InitializePresentation.ExePath).Parent.Parent.FullName, "Data" });
            // The Data folder sits two levels above ExePath; for an ExePath of C:\A\B\C it is
            // C:\A\Data.
            string bookListPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new string[] { strPath, "presentation.xml" });
            string bookInstPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new string[] { strPath, "inst_package.xml" });

            if (string.IsNullOrEmpty(bookListPath)) {
                // Returning here skips both the combo binding and the related page list.
                return;
            }

            // 現在選択中の書籍情報を取得して、初期値にする
            // 他書籍の登録された書籍を編集でもデフォルト選択を行う修正
            string selectedBookDirectory = "";
            bool editBookPage = false;
            // The page radio was set by the constructor, so when a page item is edited, the
            // default book is the one named by the item's bookid.
            if (this.newItem == false) {
                bool? WithBookPage = radioButtonPage.IsChecked;
                if (WithBookPage == true) {
                    editBookPage = true;
                    string bookid = this.selectedElement.GetAttribute("bookid");
                    if (!string.IsNullOrEmpty(bookid)) {
                        BookInfo bookInfo = new BookInfo(bookid);
                        if (bookInfo != null) {
                            selectedBookDirectory = bookInfo.BookDirectory;
                        }
                   }
                }
            }

            // New items, and edited file or http items, default to the current book.
            if (!editBookPage) {
                selectedBookDirectory = this.bookSettingData.BookDirectoryPath;
            }

            Binding binding = new Binding();

            XmlDocument doc = new XmlDocument();

            try {
                doc.Load(bookListPath);
            } catch {
                Classes.MessageBoxEx.Show(this, "書籍の一覧の取得に失敗しました。");
                this.Close();
            }

            InstallCheck.CheckInstallPacageList(doc, bookInstPath);

            XmlDocument saveXml = new XmlDocument();
            XmlDocumentFragment docfrag = saveXml.CreateDocumentFragment();

            // Selects book elements at any depth of the list.
            XmlNodeList books = doc.SelectNodes("//book");

            string package = "";
            foreach (XmlElement book in books) {
                if (book.ParentNode != null && book.ParentNode.ParentNode != null) {
                    package = ((XmlElement)book.ParentNode.ParentNode).GetAttribute("id");
                    if (!string.IsNullOrEmpty(package)) {
                        book.SetAttribute("package", package);
                    }
                }
            }

            // Setting InnerXml parses text into the fragment, and appending the fragment moves its
            // children out. The same fragment can then be reused, and each book is copied into
            // saveXml under a books root.
            docfrag.InnerXml = "<books />";
            saveXml.AppendChild(docfrag);

            foreach (XmlElement book in books) {
                docfrag.InnerXml = book.OuterXml;
                saveXml.DocumentElement.AppendChild(docfrag);
            }

            // Re-parsing into LINQ to XML lets the combo box hold XElements, which later code
            // reads through Attribute.
            XElement xmlData = XElement.Parse(saveXml.DocumentElement.OuterXml);

            if (xmlData != null) {
                XElement defaultElement = null;
				 try {
					// First throws when no book has the wanted directory, and Value throws when a
					// book has no directory attribute; either case warns and clears the default.
					defaultElement = xmlData.Elements("book").Where(target => target.Attribute("directory").Value == selectedBookDirectory).First();
				} catch {
					Classes.MessageBoxEx.Show(this, "書籍の一覧の取得に失敗したか、登録した書籍が現在インストールされていません。", MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
					defaultElement = null;
				}				
                try {
                    if (defaultElement == null) {
                        // If the current book is missing too, First throws here and the outer
                        // catch shows the failure without binding the combo box.
                        defaultElement = xmlData.Elements("book").Where(target => target.Attribute("directory").Value == bookSettingData.BookDirectoryPath).First();
                    }

                    // 同じ書籍が並ぶ可能性があるのでIDのみで絞込みしておく
                    var distinctData = xmlData.Elements("book").Select(target => target).Distinct(new Dorlania.CYTETEC.Presentation.Common.Book.BookIDComparere());

                    if (distinctData != null) {
                        binding.Source = distinctData;
                        comboBoxPage.SetBinding(ItemsControl.ItemsSourceProperty, (BindingBase)binding);
                        comboBoxPage.Items.Refresh();

                        if (defaultElement != null) {
                            // SelectedItem matches by reference against the XElements of xmlData.
                            comboBoxPage.SelectedItem = defaultElement;
                        } else {
                            comboBoxPage.SelectedIndex = 0;
                        }
                    }
                } catch {
                    Classes.MessageBoxEx.Show(this, "書籍の一覧の取得に失敗しました。", MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                }
            }

            // Shows the holder's related pages, which are none for a new item.
            this.relationPageListRefresh();
        }

        private void Window_Closed(object sender, EventArgs e) {
            if (this.Owner != null) {
                // Gives focus back to the owner window.
                this.Owner.Activate();
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // Lets the borderless surface drag the window while the left button is held.
            this.DragMove();
        }

        // 入力情報に保存先ファイルを登録する
        private void buttonFiledlg_Click(object sender, RoutedEventArgs e) {
            // ファイル選択ダイアログの表示
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.Filter = "全てのファイル(*.*)|*.*";

            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                // 選択されたファイルのパスを取得
                string paths = ofd.FileName;
                // ファイルのパスを設定
                textBoxNewItemData.Text = paths;
                // The display name defaults to the file name without extension, cut to 50
                // characters; a 60-character name keeps its first 50.
                textBoxNewItemName.Text = System.IO.Path.GetFileNameWithoutExtension(paths);

                if (textBoxNewItemName.Text.Length > 50) {
                    textBoxNewItemName.Text = textBoxNewItemName.Text.Substring(0, 50);
                }
            }
        }

        // 追加登録項目初期値
        private void radiobuttonkind_Checked(object sender, RoutedEventArgs e) {
            // 処理の対象がアイテムラジオボタンで無ければ戻る
            if (e.Source is RadioButton && textBoxNewItemName != null) {
                textBoxNewItemName.Text = "";

                // クリックされたボタンの名前
                RadioButton radioButton = e.Source as RadioButton;

                // ボタン毎の処理
                switch (radioButton.Name) {
                    case "radioButtonFile":
                        textBoxNewItemData.Text = "";
                        // File kind narrows the data box to one grid column; http widens it to two
                        // and prefills the scheme.
                        Grid.SetColumnSpan(textBoxNewItemData, 1);
                        break;
                    case "radioButtonHttp":
                        textBoxNewItemData.Text = "http://";
                        Grid.SetColumnSpan(textBoxNewItemData, 2);
                        break;
                    case "radioButtonPage":
                        textBoxNewItemPage.Width = 50;

                        // With pageNo 12 the name becomes the book name, a full-width space and
                        // "12ページ"; a negative pageNo uses the book name alone.
                        if (this.pageNo < 0) {
                            textBoxNewItemPage.Text = "";
                            textBoxNewItemName.Text = this.bookSettingData.BookName;
                        } else {
                            textBoxNewItemPage.Text = pageNo.ToString();
                            textBoxNewItemName.Text = bookSettingData.BookName + "　" + pageNo + "ページ";
                        }
                        break;
                }
            }
        }

        // 入力情報を閉じる
        private void buttonClose_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        // 入力情報を登録する 
        private void buttonNewItem_Click(object sender, RoutedEventArgs e) {
            // Validates the input, builds or edits the element, replaces its relatedpage children
            // from the holder, then closes.
            XmlElement relationItem = null;

            if (string.IsNullOrEmpty(textBoxNewItemName.Text)) {
                Classes.MessageBoxEx.Show(this, "アイテムの表示名は必ず入力して下さい。");
                return;
            }

            // The page must exist in the book chosen in the combo box. Non-numeric text makes
            // int.Parse throw into the empty catch, so existsPage stays false and the same message
            // shows.
            if (radioButtonPage.IsChecked == true) {
                if (string.IsNullOrEmpty(textBoxNewItemPage.Text)) {
                    Classes.MessageBoxEx.Show(this, "ページ番号を正しく入力してください。");
                    textBoxNewItemPage.Focus();
                    return;
                }

                // 入力したページは選択した書籍に存在するか
                bool existsPage = false;

                try {
                    XElement selectedComboItem = comboBoxPage.SelectedItem as XElement;
                    if (selectedComboItem != null)
                    {
                        string BookId = "";

                        XAttribute bookIdElement = selectedComboItem.Attribute("id");
                        if (bookIdElement != null && bookIdElement.Value != null)
                        {
                            BookId = bookIdElement.Value;

                            BookInfo currentBookInfo = new BookInfo(BookId);
                            if (currentBookInfo.HasValue)
                            {
                                if (Common.Book.Page.ExistsPage(currentBookInfo, int.Parse(textBoxNewItemPage.Text))==true)
                                {
                                    existsPage = true;
                                }
                            }
                        }
                    }
                } catch {
                }

                if (existsPage == false) {
                    Classes.MessageBoxEx.Show(this, "選択した書籍に存在しないページ番号が入力されています。");
                    return;
                }
            } else if (radioButtonFile.IsChecked == true) {
                if (string.IsNullOrEmpty(textBoxNewItemData.Text)) {
                    Classes.MessageBoxEx.Show(this, "登録するファイルを指定してください。");
                    return;
                }

                if (System.IO.File.Exists(textBoxNewItemData.Text) == false) {
                    Classes.MessageBoxEx.Show(this, "指定したファイルが存在しません。\n\nファイルの選択ボタンから選択するか存在するファイルを指定してください。");
                    return;
                }
            } else if (radioButtonHttp.IsChecked == true && string.IsNullOrEmpty(textBoxNewItemData.Text)) {

                Classes.MessageBoxEx.Show(this, "登録するURLを入力してください。");
                return;
            }

            // 新規登録・編集に合わせて関数分ける まずelement作成
            if (newItem == true) {
                // 新規エレメント追加
                relationItem = this.addNewItem();
            } else {
                // エレメント編集
                relationItem = this.editItem();
            }
            // Null means no book id or no target element; returning before Close keeps the dialog
            // open.
            if (relationItem == null) {
                return;
            }

            // 登録前に新規のアイテムの関連付けのみを登録
            XmlNodeList relatedPage = relationItem.SelectNodes("relatedpage");

            try {
                foreach (XmlNode node in relatedPage.Cast<XmlNode>().ToList()) {
                    relationItem.RemoveChild(node);
                }

                if (this.createRelationElement.HasChildNodes) {
                    XmlNodeList addNodes = this.createRelationElement.SelectNodes("//relatedpage");
                    // Walking from last to first appends the holder's pages in reverse order, and
                    // each append moves the node out of the holder.
                    for (int i = (addNodes.Count - 1); i >= 0; i--) {
                        relationItem.AppendChild(addNodes[i]);
                    }
                }
            } catch {
                // An error warns the user, but the window still closes.
                Classes.MessageBoxEx.Show(this, "アイテムの登録に失敗しました。\n\n再度登録を行ってください。", MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
            }

            this.Close();
        }

        // 関連付けページを追加するウィンドウを開く
        private void buttonAddPage_Click(object sender, RoutedEventArgs e) {
            // Opens the modal page picker and wires its add button to buttonNewPage_Click in this
            // window.
            MyCollectionInputBookInfo bookInfo = new MyCollectionInputBookInfo(bookSettingData, pageNo);
            bookInfo.buttonNewPage.Click += new RoutedEventHandler(buttonNewPage_Click);
            bookInfo.Owner = this;
            bookInfo.ShowDialog();
        }

        // 選択中の関連付けページを削除する 
        private void buttonDelPage_Click(object sender, RoutedEventArgs e) {
            // List items are XElement copies made by relationPageListRefresh, so the matching
            // XmlElement is found in the holder by bookid and pageno; when several match, the
            // first one is removed.
            XElement selectAttributeElement = (listBoxRelation.SelectedItem as XElement);

            if (selectAttributeElement != null) {
                XAttribute bookid = selectAttributeElement.Attribute("bookid");
                XAttribute pageno = selectAttributeElement.Attribute("pageno");

                if (bookid != null && pageno != null) {
                    try {
                        string bookidValue = bookid.Value;
                        string pagenoValue = pageno.Value;
                        string xPath = "relatedpage[@bookid='" + bookidValue + "'][@pageno='" + pagenoValue + "']";

                        XmlElement relatedPageElement = createRelationElement.SelectSingleNode(xPath) as XmlElement;
                        if (relatedPageElement != null && relatedPageElement.ParentNode != null) {
                            relatedPageElement.ParentNode.RemoveChild(relatedPageElement);
                            this.relationPageListRefresh();
                        }
                    } catch {

                    }
                }
            }
        }

        // 新規アイテムを追加 XMLエレメント作成
        private XmlElement addNewItem() {
            String strKind;
            String strBookId = "";
            String strData = "";

            // 登録する情報を取得
            if (radioButtonFile.IsChecked == true) {
                strData = textBoxNewItemData.Text;
                strKind = "file";
            } else if (radioButtonHttp.IsChecked == true) {
                strData = textBoxNewItemData.Text;
                strKind = "http";
            } else {

                strData = textBoxNewItemPage.Text;
                strKind = "page";

                XElement selectedXElemtent = comboBoxPage.SelectedItem as XElement;
                if (selectedXElemtent != null) {
                    XAttribute bookIdElement = selectedXElemtent.Attribute("id");
                    if (bookIdElement != null && bookIdElement.Value != null) {
                        strBookId = bookIdElement.Value;
                    }
                }

                if (string.IsNullOrEmpty(strBookId)) {
                    Classes.MessageBoxEx.Show(this, "書籍情報が取得できませんでした。");
                    return null;
                }
            }

            if (selectedElement == null) {
                return null;
            }
            // データがあったので登録する
            // 初回起動時の登録処理 下って起動してキャンセルすると落ちる対策
            if (selectedElement.Name == "item") {
                // もしアイテムだったら一つ上の階層を示すように再指定する
                selectedElement = selectedElement.ParentNode as XmlElement;
                if (selectedElement == null) {
                    return null;
                }
            }

            // 選択中のエレメントに食い込む形で新規エレメント生成
            XmlDocument doc = selectedElement.OwnerDocument;
            XmlElement itemElement = doc.CreateElement("item");
            itemElement.SetAttribute("kind", strKind);
            itemElement.SetAttribute("name", textBoxNewItemName.Text);
            itemElement.SetAttribute("data", strData);
            itemElement.SetAttribute("bookid", strBookId);
            itemElement.SetAttribute("pageno", this.pageNo.ToString());

            // ラスト（兄弟の下）に登録する
            selectedElement.AppendChild(itemElement);
            return itemElement;
        }

        // 選択したアイテムを編集する
        private XmlElement editItem() {
            String strKind;
            String strBookId = "";
            String strData = "";

            // 登録する情報を取得
            if (radioButtonFile.IsChecked == true) {
                strData = textBoxNewItemData.Text;
                strKind = "file";
            } else if (radioButtonHttp.IsChecked == true) {
                strData = textBoxNewItemData.Text;
                strKind = "http";
            } else {

                strData = textBoxNewItemPage.Text;
                strKind = "page";

                XElement selectedXElemtent = comboBoxPage.SelectedItem as XElement;
                if (selectedXElemtent != null) {
                    XAttribute bookIdElement = selectedXElemtent.Attribute("id");
                    if (bookIdElement != null && bookIdElement.Value != null) {
                        strBookId = bookIdElement.Value;
                    }
                }

                if (string.IsNullOrEmpty(strBookId)) {
                    Classes.MessageBoxEx.Show(this, "書籍情報が取得できませんでした。");
                    return null;
                }
            }

            // 編集項目
            if (selectedElement != null) {
                selectedElement.SetAttribute("name", textBoxNewItemName.Text);
                selectedElement.SetAttribute("kind", strKind);
                selectedElement.SetAttribute("data", strData);
                selectedElement.SetAttribute("bookid", strBookId);
            }
            return selectedElement;
        }

        // 書籍情報を設定して関連付けページを増やす（ページ編集ウィンドウ）
        private void buttonNewPage_Click(object sender, RoutedEventArgs e) {
            // The sender is the picker's button, and Window.GetWindow finds the picker from it.
            Button button = sender as Button;

            if (button != null) {
                MyCollectionInputBookInfo bookInfoWindow = Window.GetWindow(button) as MyCollectionInputBookInfo;

                if (selectedElement != null && bookInfoWindow != null) {
                    if (string.IsNullOrEmpty(bookInfoWindow.textBoxPageNo.Text)) {
                        Classes.MessageBoxEx.Show(this, "ページ番号を正しく入力してください。");
                        bookInfoWindow.textBoxPageNo.Focus();
                        return;
                    }
                    string bookId = "";
                    XElement selectedComboItem = bookInfoWindow.comboBoxPage.SelectedItem as XElement;
                    if (selectedComboItem != null) {
                        XAttribute bookIdElement = selectedComboItem.Attribute("id");
                        if (bookIdElement != null && bookIdElement.Value != null) {
                            bookId = bookIdElement.Value;
                        }
                    }

                    if (string.IsNullOrEmpty(bookId)) {
                        Classes.MessageBoxEx.Show(this, "書籍情報が取得できませんでした。");
                        return;
                    }

                    // ドキュメント作成
                    XmlDocument doc = selectedElement.OwnerDocument;
                    XmlElement relatedPageElement = doc.CreateElement("relatedpage");
                    relatedPageElement.SetAttribute("bookid", bookId);
                    // The page text is stored as typed; only emptiness is checked here, not the
                    // number or whether the page exists.
                    relatedPageElement.SetAttribute("pageno", bookInfoWindow.textBoxPageNo.Text);

                    // 関連付けデータとして保持しておく
                    this.createRelationElement.AppendChild(relatedPageElement);

                    bookInfoWindow.Close();
                    this.Activate();

                    // Closes the picker and rebuilds the list so the new page shows.
                    this.relationPageListRefresh();
                }
            }
        }

        /// <summary>
        /// Parses the holder's XML into fresh XElements and rebinds the list; the list shows
        /// copies, so every change to the holder needs another refresh.
        /// </summary>
        private void relationPageListRefresh() {
            // リストビューデータ取得
            XElement xmlData = XElement.Parse(createRelationElement.OuterXml);

            Binding binding = new Binding();
            var relatedPagedata = xmlData.Elements("relatedpage").Select(target => target);
            binding.Source = relatedPagedata;
            listBoxRelation.SetBinding(ItemsControl.ItemsSourceProperty, (BindingBase)binding);
            listBoxRelation.Items.Refresh();
        }

    }
}
