/*
 * Shows a book-selection window for presentations. The constructor loads the catalogue XML, keeps
 * only installed books and binds the category/series tree to them. It also keeps an XDocument
 * copy, which the book-list queries use. Choosing a tree node fills the book list with the books
 * of that series, or of every series under that category. Once the controls have built their item
 * containers, the series and book named by selectedBookId are pre-selected. A single click on a
 * book (after a double-click-length timer) or the OK button runs startPresentation, which fills
 * the shared BookSettingData and then either switches the owner PresenWindow in place or opens a
 * new PresenWindow; the class button instead saves or discards the owner's work and restarts the
 * application.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.Linq;

using Dorlania.CYTETEC.Presentation.Common.Check;
using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Common.Book;
using System.Windows.Controls;
using Dorlania.CYTETEC.Common.Xml;

using Path = Dorlania.CYTETEC.Common.IO.Path;
using Attribute = Dorlania.CYTETEC.Common.Xml.Attribute;
using Control = Dorlania.CYTETEC.Common.Object.Control;
using Page = Dorlania.CYTETEC.Common.FlashLoader.Book.Page;
using Dorlania.CYTETEC.Common.FlashLoader.Book;
using System.Windows.Data;
using Dorlania.CYTETEC.Common.Object;
using System.Windows.Threading;
using Dorlania.CYTETEC.Presentation.Common.Object;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// ChangeBookWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class ChangeBookWindow : Window
    {
        /// <summary>
        /// プレゼンXMLファイルを管理します。
        /// </summary>
        private XDocument bookDocument;
        /// <summary>
        /// 各書籍のパス情報を管理します。
        /// </summary>
        private BookSettingData bookSettingData;
        /// <summary>
        /// 現在開かれている書籍IDを管理します。
        /// </summary>
        private string selectedBookId;
        /// <summary>
        /// 書籍一覧の選択中の要素を管理します。
        /// </summary>
        private XElement prevElement;
        
        /// <summary>
        /// クリック開始後の時間を計測します。
        /// </summary>
        private DispatcherTimer clickTimer;

        /// <summary>
        /// ChangeBookWindowのインスタンスを初期化します。
        /// </summary>
        public ChangeBookWindow(BookSettingData bookSettingData, string selectedBookId = null)
        {
            // InitializeComponent must run first, because the constructor then reads the
            // BookSource resource and the named controls buttonClass and textBlockSelectedData.
            InitializeComponent();
            // startPresentation later writes the chosen book's ID, subject, name, directory and
            // read-only flag into this object and passes it to a PresenWindow.
            this.bookSettingData = bookSettingData;
            // When this is null or empty, selectOpenedSeries finds nothing to pre-select, and the
            // first tree item is selected instead.
            this.selectedBookId = selectedBookId;

            #region 書籍一覧ツリーの作成
            //書籍情報のパス
            string presentationXmlPath = Path.CombinePath(true, InitializePresentation.InstallDataPath, "presentation.xml");
            //書籍インストール状況のパス
            string pakageXmlPath = Path.CombinePath(true, InitializePresentation.InstallDataPath, "inst_package.xml");

            // Each failure path in this constructor shows a message and then shuts the whole
            // application down instead of leaving an empty selector open.
            if (String.IsNullOrEmpty(presentationXmlPath) || String.IsNullOrEmpty(pakageXmlPath))
            {
                MessageBoxEx.Show(this, "必要なデータファイルが存在しませんでした。\nインストールしなおしてください。");
                
                //アプリケーションを終了
                Application.Current.Shutdown();
                return;
            }

            //データバインドするデータの取得
            System.Windows.Data.XmlDataProvider provider = (System.Windows.Data.XmlDataProvider)this.Resources["BookSource"];

            //書籍一覧データの取得
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                // A malformed file raises XmlException, which the handler below turns into a
                // message and a shutdown.
                xmlDoc.Load(presentationXmlPath);

                //ディレクトリ情報XMLから書籍情報XMLをロード
                //(書籍データへのパスを正常に取得できているかチェック)
                XmlNode rootNode = xmlDoc.DocumentElement.SelectSingleNode("//categories");
                // The "//" prefix searches the whole document, so every book node is collected no
                // matter how deeply it sits under categories and series.
                XmlNodeList xmlNodeList = xmlDoc.DocumentElement.SelectNodes("//book");
                //書籍一覧にisexpand="True"を付加(書籍分類のツリーを最初から展開させておく)
                Attribute.AddAttributeData(rootNode.ChildNodes, "isexpand", "True");

                //書籍のファイルパスを作成(現在の実行ファイルパスから作成)
                Attribute.JoinAttributeData(xmlNodeList , "image", "directory", true, @"\", "", "");
                Attribute.JoinAttributeData(xmlNodeList ,"image", "subject", true, "", @"\", "");
            }
            catch (XmlException)
            {
                MessageBoxEx.Show(this, "書籍リストのファイルが壊れている可能性があります。\n問題が発生しましたのでソフトを終了します。");
                Application.Current.Shutdown();
                return;
            }

            // The install filtering, the empty check, the binding and the timer setup all share
            // one catch-all handler, so any exception here ends with the message and a shutdown.
            try
            {
                //バインドするデータをインストール済み書籍に限定
                InstallCheck.CheckInstallPacageList(xmlDoc , pakageXmlPath);

                //IDを持っているXMLエレメントをすべて取得
                XmlNodeList bookIdNodeList = xmlDoc.DocumentElement.SelectNodes(string.Format("//{0}", "book"));

                //インストール済み書籍の確認
                if (bookIdNodeList.Count == 0)
                {
                    // The count is taken after InstallCheck has filtered the document, so zero
                    // means that no listed book is installed and usable.
                    MessageBoxEx.Show(this, "プレゼンテーションを実行できる書籍が見つかりませんでした。\n必要なデータが存在しないか、ライセンスが割り当てられていません。");
                    Application.Current.Shutdown();
                    return;
                }

                //書籍一覧ツリーにデータを反映
                provider.Document = xmlDoc;

                // When class selection is disabled, the button is hidden but keeps its layout
                // space (Hidden, not Collapsed).
                if (!InitializePresentation.VisibleClassWindow)
                {
                    //クラス選択画面への切替ボタンを非表示に
                    buttonClass.Visibility = System.Windows.Visibility.Hidden;
                }

                //LINQ to XMLで使用するためにXDocumentの読み込み
                bookDocument = XDocument.Load(new XmlNodeReader(xmlDoc));

                //クラス情報が取得できる場合はクラス名を表示する。さらに、書籍情報が取得できるばあいは書籍名を表示する
                if (!String.IsNullOrEmpty(this.bookSettingData.SelectClassName) &&
                    !String.IsNullOrEmpty(this.bookSettingData.BookName))
                {
                    // With both a class name and a book name, a two-line label is shown. With only
                    // a class name, just the class line is shown. With no class name, the label
                    // keeps its XAML state.
                    textBlockSelectedData.Visibility = System.Windows.Visibility.Visible;
                    textBlockSelectedData.Text = "【実行中のクラス】" + this.bookSettingData.SelectClassName + System.Environment.NewLine +
                        "【現在開いている書籍】" + this.bookSettingData.BookName;
                }
                else if (!String.IsNullOrEmpty(this.bookSettingData.SelectClassName))
                {
                    textBlockSelectedData.Visibility = System.Windows.Visibility.Visible;
                    textBlockSelectedData.Text = "【実行中のクラス】" + this.bookSettingData.SelectClassName;
                }

                //タイマーを初期化する。
                clickTimer = new DispatcherTimer(DispatcherPriority.Normal);
                //タイマー開始後、DoubleClickTimeMs時間後に呼び出される処理。
                clickTimer.Tick += new EventHandler(
                    delegate(object s, EventArgs e)
                    {
                        //タイマーの停止
                        clickTimer.Stop();

                        //書籍の起動処理
                        startPresentation();
                    });//タイマー終了処理
            }
            catch
            {
                // This handler does not return early, but it is the last statement of the
                // constructor.
                MessageBoxEx.Show(this, "書籍の情報が正しく取得できませんでした。\n必要なデータが存在しないか、ライセンスが割り当てられていません。");
                Application.Current.Shutdown();
            }
            #endregion

        }

        /// <summary>
        /// ウィンドウがクローズイベントを通知したときに呼び出されます。
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            // The owner gets IsEnabled set back to true so it accepts input after this window
            // closes; a PresenTemplateWindow also gets its own EnableWindow call.
            if (Owner != null)
            {
                //親ウィンドウを有効に
                Owner.IsEnabled = true;
                if (Owner is PresenTemplateWindow)
                {
                    ((PresenTemplateWindow)Owner).EnableWindow(Owner, true);
                }
            }

            //アプリケーションの停止
            if (InitializePresentation.AppClass.MainWindow == this ||
                InitializePresentation.AppClass.MainWindow == null)
            {
                // When there is no owner, startPresentation makes the new PresenWindow the
                // MainWindow before closing this window, so that path does not reach this
                // shutdown.
                InitializePresentation.AppClass.Shutdown();
            }
        }

        /// <summary>
        /// 「キャンセル」ボタンのクリック時に呼び出されます。
        /// </summary>
        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            //対象ウィンドウのアクティブ化
            if (Owner != null)
            {
                // Activating the owner before Close hands focus straight back to it.
                Owner.Activate();
            }
            Close();
        }

        /// <summary>
        /// このウィンドウがロードしたときに呼び出されます。
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //最初に開かれている項目を選択状態にする
            treeViewCategory.ItemContainerGenerator.StatusChanged +=
                new EventHandler(treeViewCategoryItemContainerGenerator_StatusChanged);
            // Tree and list selection cannot happen yet because their item containers may not
            // exist; the StatusChanged handler registered above does it once generation finishes.
            buttonOK.Focus();
        }
        /// <summary>
        /// Runs on each status change of the tree's container generator but acts only once
        /// containers are generated, then unsubscribes. The -= with a new EventHandler for the same
        /// method removes the earlier subscription, because C# delegates compare equal by target
        /// and method.
        /// </summary>
        private void treeViewCategoryItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            if (treeViewCategory.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                //ツリーの先頭項目を取得
                TreeViewItem rootItem = treeViewCategory.ItemContainerGenerator.ContainerFromIndex(0) as System.Windows.Controls.TreeViewItem;
                if(rootItem != null)
                {
                    // If the opened book's series was found and its categories expanded, selecting
                    // the book must wait for the list box's own containers, so a second one-shot
                    // handler is attached. Otherwise, selecting the root item raises
                    // TreeView_SelectedItemChanged, which fills the book list.
                    if(selectOpenedSeries())
                    {
                        listboxBookList.ItemContainerGenerator.StatusChanged += 
                            new EventHandler(listBoxListItemContainerGenerator_StatusChanged);
                    }
                    else
                    {
                        rootItem.IsSelected = true;
                    }
                }
                treeViewCategory.ItemContainerGenerator.StatusChanged -= 
                    new EventHandler(treeViewCategoryItemContainerGenerator_StatusChanged);
            }
        }

        /// <summary>
        /// 書籍一覧の生成後に現在開いている書籍を選択状態にします。
        /// </summary>
        private void listBoxListItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            // Same one-shot pattern as the tree handler: it waits until the list has generated
            // containers, and runs selectOpenedBook only if at least one item exists.
            if (listboxBookList.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                //一覧の先頭項目を取得
                ListBoxItem listItem = listboxBookList.ItemContainerGenerator.ContainerFromIndex(0) as System.Windows.Controls.ListBoxItem;
                if (listItem != null)
                {
                    selectOpenedBook();
                }
                listboxBookList.ItemContainerGenerator.StatusChanged -= 
                    new EventHandler(listBoxListItemContainerGenerator_StatusChanged);
            }
        }

        /// <summary>
        /// ウィンドウが移動されたときに呼び出されます。
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            //ウィンドウのドラッグ処理
            DragMove();
        }

        /// <summary>
        /// 分類木の項目をクリックしたときに呼び出されます。
        /// </summary>
        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The sender is the category tree; its SelectedItem is an XmlElement because the tree
            // is bound to the XmlDocument from the constructor.
            TreeView tw = sender as TreeView;
            if (tw != null)
            {
                XmlElement element = tw.SelectedItem as XmlElement;
                if (element == null)
                {
                    return;
                }

                // Nodes without an id attribute leave the current book list unchanged.
                string selectValue = element.GetAttribute("id");
                if (!String.IsNullOrEmpty(selectValue))
                {
                    //書籍一覧のバインドパスの変更用インスタンスの作成
                    Binding dataBinding = new Binding();

                    //IDを持つ要素をすべて取得
                    List<XElement> bookElements = null;
                    // A category node lists the books of all series it directly contains; any
                    // other node with an id is treated as a series and matched against each book's
                    // series attribute.
                    if (element.Name == "category")
                    {
                        XElement xmlElement = null;
                        using (XmlNodeReader reader = new XmlNodeReader(element))
                        {
                            //cloneNode()で移すとsubject属性などの情報が欠落する
                            reader.MoveToContent();

                            //XmlElementをXmlReaderからXElementに変換して取得
                            xmlElement = XElement.Load(reader);
                        }

                        if (xmlElement != null)
                        {
                            //分類に含まれるシリーズの書籍を検索して取得
                            bookElements = (from series in xmlElement.Elements("series")
                                            join book in bookDocument.Descendants("book")
                                                on (string)series.Attribute("id") equals (string)book.Attribute("series")
                                                //情報を表示する時、シリーズ順にすることで
                                                //総合ライブラリは選択した分類のシリーズ順形式で表示される
                                            orderby (int)book.Attribute("series"), (int)book.Attribute("sort")
                                            select book).Distinct(new BookIDComparere()).ToList();
                        }
                    }
                    else
                    {
                        //シリーズの書籍を検索して取得
                        bookElements = (from target in bookDocument.Descendants("book")
                                        where target.Attribute("series").Value == selectValue
                                        orderby (int)target.Attribute("sort")
                                        select target).Distinct(new BookIDComparere()).ToList();
                    }


                    try
                    {
                        //前回選択した書籍の選択状態を解除
                        if (prevElement != null)
                        {
                            // The highlight left by selectOpenedBook is cleared before rebinding;
                            // prevElement is only ever set there, so after the first tree change
                            // no book stays marked.
                            prevElement.SetAttributeValue("isselected" , "False");
                            prevElement = null;
                        }

                        // bookElements is null only when the category conversion produced no
                        // element; an empty list still binds and shows an empty book list.
                        if (bookElements != null)
                        {
                            //データ源の設定
                            dataBinding.Source = bookElements;
                            //バインドの実行
                            listboxBookList.SetBinding(ListBox.ItemsSourceProperty, dataBinding);
                            //バインド結果の更新
                            listboxBookList.Items.Refresh();

                            //書籍一覧リストボックスの表示を更新
                            listboxBookList.SelectedIndex = 0;

                            //書籍一覧のビューを最初の位置にセット
                            var sView = Control.GetVisualChild<ScrollViewer>(listboxBookList);
                            if (sView != null)
                            {
                                sView.ScrollToTop();
                            }
                        }
                        else
                        {
                            //エラーメッセージの表示
                            MessageBoxEx.Show(this, "書籍情報の取得に失敗しました。\nデータが正しくインストールされていない可能性があります。"
                                , MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                    }
                    catch
                    {
                        //エラーメッセージの表示
                        MessageBoxEx.Show(this, "書籍情報の取得に失敗しました。\nデータが正しくインストールされていない可能性があります。"
                            , MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 「OK」ボタンのクリック時に呼び出されます。
        /// </summary>
        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            // The OK button and the click timer's Tick both end in startPresentation, which works
            // on the list's current selection.
            startPresentation();
        }

        /// <summary>
        /// クラス切替ボタンのクリック時に呼び出されます。
        /// </summary>
        private void buttonClass_Click(object sender, RoutedEventArgs e)
        {
            //書籍選択画面を非表示にする。
            this.Visibility = System.Windows.Visibility.Collapsed;

            #region Owner Check
            if (Owner != null)
            {
                PresenWindow ownerPresenWindow = Owner as PresenWindow;
                if (ownerPresenWindow != null)
                {
                    //親の書籍は抑止解除モードか？
                    if (ownerPresenWindow.BookSettingData.ReadOnly == false || 
                        !ownerPresenWindow.BookSettingData.ReadOnly.HasValue)
                    {
                        //保存の確認がキャンセルされたか
                        if (ownerPresenWindow.CloseWindow("クラスの切り替えを行います。" + System.Environment.NewLine + System.Environment.NewLine + "このクラスで書き込んだデータを保存しますか？") == null)
                        {
                            //書籍選択画面を表示する。
                            this.Visibility = System.Windows.Visibility.Visible;
                            return;
                        }
                        else
                        {
                            //親ウィンドウとの関連付けを解除
                            Owner = null;
                        }
                    }
                    else
                    {
                        //抑止モードならば保存せずにそのまま切り替える
                        Owner = null;
                        // In read-only mode, nothing is written; the owner is only flagged IsSaved
                        // before the restart.
                        ownerPresenWindow.IsSaved = true;
                    }
                }
            }
            #endregion

            //アプリケーションの再起動
            InitializePresentation.AppClass.Restart();
        }

        /// <summary>
        /// 一覧の項目が左クリックで終了したときに呼び出されます。
        /// </summary>
        private void ListBoxItem_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ListBoxItem item = sender as ListBoxItem;
            if (item != null)
            {
                // While the timer runs, further clicks are ignored. Together with disabling the
                // window, this means a double click starts the book only once.
                if (!clickTimer.IsEnabled)
                {
                    // The clicked container is mapped back to its index so that startPresentation
                    // reads the clicked book from SelectedItem.
                    listboxBookList.SelectedIndex = listboxBookList.ItemContainerGenerator.IndexFromContainer(item);

                    //UIの操作を不可能にする(1回目のクリック後にウィンドウからイベントが消えることを防ぐ)
                    this.IsEnabled = false;

                    //クリック判定用Timerの開始
                    clickTimer.Interval = new TimeSpan(0, 0, 0, 0, System.Windows.Forms.SystemInformation.DoubleClickTime);
                    // Interval is the system double-click time in milliseconds; for example, 500
                    // ms starts the book half a second after the button is released. Each error
                    // path in startPresentation sets IsEnabled back to true.
                    clickTimer.Start();
                }
            }
        }

        /// <summary>
        /// プレゼンを実行する処理
        /// </summary>
        private void startPresentation()
        {
            // Expects a selected XElement from the book list and a shared settings object; it
            // fills that object with the chosen book and opens it according to whether there is an
            // owner window and how the user chooses to open it.
            if (listboxBookList.SelectedItem == null)
            {
                return;
            }

            // List items are XElements from bookDocument, because TreeView_SelectedItemChanged
            // binds lists built from it.
            XElement itemElement = listboxBookList.SelectedItem as XElement;
            if (itemElement == null)
            {
                return;
            }

            //書籍のパスを保持
            BookData book = new BookData();

            // Both a directory and a subject attribute are required; if either is missing, the
            // method returns without a message.
            XAttribute attribute = itemElement.Attribute("directory");
            if (attribute != null)
            {
                XAttribute subjectAttribute = itemElement.Attribute("subject");
                if (subjectAttribute != null)
                {
                    string itemData = "";
                    if (!String.IsNullOrEmpty(attribute.Value))
                    {
                        itemData = attribute.Value;
                    }
                    else
                    {
                        // IsEnabled is restored so the user can pick another book after the window
                        // was disabled by a click.
                        MessageBoxEx.Show(this, "起動するために必要なデータの作成や確認ができませんでした。\n正しくインストールされていないか容量不足の可能性があります。"
                            , MessageBoxButton.OK, MessageBoxImage.Warning);
                        this.IsEnabled = true;
                        return;//書籍ファイルデータが不正なため参照できない。
                    }

                    //書籍のディレクトリ情報を取得する。
                    DirectoryInfo platformDirectory = new DirectoryInfo(itemData);
                    if (platformDirectory == null)
                    {
                        MessageBoxEx.Show(this, "起動するために必要なデータの作成や確認ができませんでした。\n正しくインストールされていないか容量不足の可能性があります。"
                            , MessageBoxButton.OK, MessageBoxImage.Warning);
                        this.IsEnabled = true;
                        return;//書籍ファイルデータが不正なため参照できない。
                    }

                    //書籍のパスが取得できたか。
                    if (!String.IsNullOrEmpty(itemData))
                    {
                        //抑止解除モードのWindowでこの書籍を開いた場合上書きするか新しい画面をひらくか
                        MessageBoxResult exCloseResult = MessageBoxResult.No;

                        //親ウィンドウがある場合は開き方を確認
                        if (Owner != null)
                        {
                            // The dialog maps Yes to opening in a new window, No to switching the
                            // current window, and Cancel (also the default) to doing nothing.
                            exCloseResult = MessageBoxEx.Show(this, "書籍の開き方を選択してください。\n",
                                      MessageBoxButton.YesNoCancel, MessageBoxImage.Information, MessageBoxResult.Cancel, "",
                                      "新しい画面で開く", "現在の画面を切り替える", "キャンセル");

                            if (exCloseResult == MessageBoxResult.Cancel)
                            {
                                //書籍が選択できる状態に
                                if (!this.IsEnabled)
                                {
                                    this.IsEnabled = true;
                                }

                                return;//キャンセルならば何もしない。
                            }
                        }

                        //新しく開く本のIDを保存
                        XAttribute idAttribute = itemElement.Attribute("id");
                        // The id must be stored and BookInfo loaded before prepareUserData,
                        // because the subject, name and directory name it fills into the settings
                        // are used from here on.
                        if (idAttribute != null)
                        {
                            bookSettingData.BookId = idAttribute.Value;

                            //書籍のXMLからデータをロードする(FileNameの情報)
                            BookInfo info = new BookInfo(bookSettingData.BookId);
                            //科目名
                            bookSettingData.SubjectName = info.BookSubject;
                            //書籍名
                            bookSettingData.ChangeBookName(info.BookName);
                            //ディレクトリ名
                            bookSettingData.BookDirectoryName = info.BookDirectoryName;
                        }
                        else
                        {
                            //エラーメッセージ
                            MessageBoxEx.Show(this, "指定した書籍情報の取得に失敗しました。");
                            this.IsEnabled = true;
                            return;
                        }

                        //書籍開始に必要なユーザデータの作成
                        if (book.prepareUserData(bookSettingData, itemData, false))
                        {
                            //書籍に必要なデータの作成
                            if (book.prepareLoadData(bookSettingData))
                            {
                                // エミュレーション実行モードの場合、フラッシュの起動確認
                                if(bookSettingData.PaperImageDataPath == null &&
                                    !Dorlania.CYTETEC.Common.FlashLoader.UCFlashControl.IsFlashReady)
                                {
                                    new FlashMessageWindow() { Owner = this }.ShowDialog();
                                    // ユーザーファイルのリセット
                                    bookSettingData.Reset();
                                    this.IsEnabled = true;
                                    return;
                                }

                                //親ウィンドウへの参照設定
                                PresenWindow ownerPresenWindow = null;
                                if (Owner != null)
                                {
                                    ownerPresenWindow = Owner as PresenWindow;
                                }

                                //抑止解除モードのフラグ
                                bool readOnly = false;

                                // This is the switch-in-place branch. If the owner is not a
                                // PresenWindow, control falls through to opening a new window with
                                // readOnly false.
                                if (exCloseResult == MessageBoxResult.No)
                                {
                                    if (ownerPresenWindow != null)
                                    {
                                        // This selection window is itself one of the owner's owned
                                        // windows, so a count above 1 means other windows opened
                                        // from the book are still up.
                                        if (ownerPresenWindow.OwnedWindows.Count > 1)
                                        {
                                            if (MessageBoxEx.Show(this, "画面を切り替えるためには現在の書籍から開かれた画面を全て閉じる必要があります。\n" +
                                                "画面を閉じてもよろしいですか？", MessageBoxButton.YesNo, MessageBoxImage.Question,
                                                 MessageBoxResult.Cancel) == MessageBoxResult.Yes)
                                            {
                                                //対象の書籍から開かれた画面をすべて閉じる
                                                bool? cwResult;
                                                // A false result from CloseChildWindows aborts and
                                                // re-enables the window; null or true continues with
                                                // the switch.
                                                if ((cwResult = WindowOperator.CloseChildWindows(ownerPresenWindow, typeof(ChangeBookWindow))) != null)
                                                {
                                                    if (cwResult == false)
                                                    {
                                                        this.IsEnabled = true;
                                                        return;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                this.IsEnabled = true;
                                                return;
                                            }
                                        }

                                        //現在のコンテンツを切り替える
                                        ownerPresenWindow.OpenPresenWindow(0, this.bookSettingData
                                                        , ConstMembers.SystemDefaultValueList.PageMove.NEXT
                                                        , true, this.bookSettingData.PaperImageDataPath);
                                        //対象の書籍画面から状態とページ状況を取得設定
                                        ownerPresenWindow.InitializeControl();

                                        //現在のウィンドウを閉じる
                                        this.Close();

                                        //対象の画面を表示させる
                                        ownerPresenWindow.Activate();

                                        return;
                                    }
                                }
                                else
                                {
                                    /* 新しいウィンドウを開く場合 */
                                    //抑止解除モードのウィンドウを開くかをチェックする
                                    readOnly = true;

                                    //抑止解除モードか
                                    bookSettingData.ChangeReadOnly(readOnly);

                                    // Opening a second window requires a PresenWindow owner;
                                    // without one, the action is refused.
                                    if (ownerPresenWindow == null)
                                    {
                                        MessageBoxEx.Show(this, "新しい画面を開く際にエラーが発生しました。");
                                        this.IsEnabled = true;
                                        return;//データの保存をしない
                                    }

                                    // In emulation mode, if the owner shows the same book, it is
                                    // reloaded at its current spread with no page move. In any
                                    // other mode, the owner's XML is saved first, and a failed
                                    // save aborts.
                                    if (ownerPresenWindow.uCFlashControl.EmulationExecutionMode)
                                    {
                                        //同じ本が開かれている場合はページの読み込みをしない
                                        if (ownerPresenWindow.BookSettingData.BookId == bookSettingData.BookId)
                                        {
                                            // Page.GetSpreadNo turns the owner's current page into
                                            // a spread index using the owner's file list, so the
                                            // reload stays on the same spread.
                                            int spreadIndex = Page.GetSpreadNo(ownerPresenWindow.BookSettingData.FileListDocument, ownerPresenWindow.NowPage);
                                            ownerPresenWindow.OpenPresenWindow(spreadIndex, ownerPresenWindow.BookSettingData,
                                                                               ConstMembers.SystemDefaultValueList.PageMove.NONE,
                                                                               true, ownerPresenWindow.BookSettingData.PaperImageDataPath);
                                        }
                                    }
                                    else
                                    {
                                        //書籍を切り替える前に現在の状態を保存
                                        if (!ownerPresenWindow.SaveXmlData())
                                        {
                                            MessageBoxEx.Show(this, "プレゼンテーションの保存に失敗しました。");
                                            this.IsEnabled = true;

                                            return;//データの保存をしない
                                        }
                                    }
                                }

                                //対象のウィンドウを新規Windowで開く
                                PresenWindow openedWindow = new PresenWindow(bookSettingData, readOnly, 0);

                                //DPIスケールを考慮
                                openedWindow.Width *= InitializePresentation.SystemDpiScale;
                                // Width and height are scaled by the system DPI factor; for
                                // example, at 1.5 a width of 800 becomes 1200.
                                openedWindow.Height *= InitializePresentation.SystemDpiScale;

                                //対象の画面がある場合は開いた画面のオープン元を参照させる
                                //対象の画面がない場合はデフォルトで開いたように見せるためアプリケーションのMainWindowを設定する
                                if (Owner != null)
                                {
                                    //オーナーを引き渡す
                                    openedWindow.OpenOwner = this.Owner;
                                    //タスクバーに出さない
                                    openedWindow.ShowInTaskbar = false;
                                }
                                else
                                {
                                    // Without an owner, the new window becomes MainWindow before
                                    // this.Close(), so Window_Closed sees a different MainWindow
                                    // and does not shut the application down.
                                    InitializePresentation.AppClass.MainWindow = openedWindow;
                                }

                                //新しい画面で開くのウィンドウはサイズを自由に変更可能にできるようにする
                                openedWindow.MinWidth = 500 * InitializePresentation.SystemDpiScale;
                                // Only the minimum width is DPI-scaled; for example, 500 × 1.25
                                // gives 625, while the minimum height stays 580.
                                openedWindow.MinHeight = 580;
                                //新規画面を表示
                                openedWindow.Show();
                                //書籍選択画面を閉じる
                                this.Close();
                            }
                            else
                            {
                                //エラーメッセージの表示
                                MessageBoxEx.Show(this, "書籍を開くために必要なデータの作成や確認ができませんでした。\n正しくインストールされていないか容量不足の可能性があります。"
                                    , MessageBoxButton.OK, MessageBoxImage.Warning);
                                // A failed prepareLoadData shuts the application down here, the
                                // same as a failed prepareUserData below.
                                Application.Current.Shutdown();
                            }
                        }
                        else
                        {
                            //エラーメッセージの表示
                            MessageBoxEx.Show(this, "書籍を開くために必要なデータの作成や確認ができませんでした。\n正しくインストールされていないか容量不足の可能性があります。"
                                , MessageBoxButton.OK, MessageBoxImage.Warning);
                            Application.Current.Shutdown();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 選択済みの項目を選択状態にします。
        /// </summary>
        private bool selectOpenedSeries()
        {
            try
            {
                if (!String.IsNullOrEmpty(selectedBookId))
                {
                    // BookInfo looks up the book by selectedBookId; pre-selection continues only
                    // when it has a value and a non-empty series ID.
                    BookInfo book = new BookInfo(selectedBookId);
                    if (book.HasValue && !String.IsNullOrEmpty(book.SeriesId))
                    {
                        XmlElement seriesElement = null;
                        //ツリーのルート要素を１つずつ渡してシリーズ要素を検索している。
                        foreach (XmlElement rootElement in treeViewCategory.Items)
                        {
                            if (rootElement != null)
                            {
                                // The "//" XPath searches the whole owning document whatever
                                // rootElement is, so the first root item decides the result.
                                // SeriesId is placed unquoted into the predicate, so the match is
                                // by @id's value compared to that literal.
                                seriesElement = rootElement.SelectSingleNode("//series[@id =" + book.SeriesId + "]") as XmlElement;
                                if (seriesElement != null)
                                {
                                    break;
                                }
                            }
                        }

                        if (seriesElement != null)
                        {
                            // The method returns true only when the series has at least one
                            // category ancestor, which is then expanded; otherwise, the caller
                            // selects the root item instead.
                            if (selectCategoryTree(seriesElement) == true)
                            {
                                // The series node in the bound XmlDocument is marked
                                // isselected="True", and the caller then waits for the book list
                                // to be generated.
                                seriesElement.SetAttribute("isselected", "True");
                                return true;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception during the lookup counts as "not found", so the root tree item is
                // selected instead.
                return false;
            }

            return false;
        }

        /// <summary>
        /// 現在開いている書籍を選択状態にします。
        /// </summary>
        private void selectOpenedBook()
        {
            try
            {
                string id = "";
                foreach (XElement element in listboxBookList.Items)
                {
                    if (element != null)
                    {
                        id = (string)element.Attribute("id");

                        // A plain string comparison against the constructor's selectedBookId; only
                        // the first match is marked.
                        if (selectedBookId == id)
                        {
                            element.SetAttributeValue("isselected", "True");
                            // The element is remembered so that the next tree change can clear its
                            // isselected attribute.
                            prevElement = element;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 引数の要素から親の分類要素を再帰的にたどって展開状態にします。
        /// </summary>
        /// <returns>エラーが発生した場合はnullを返す。</returns>
        private bool? selectCategoryTree(XmlElement childElement)
        {
            // Walks up from a series through its category ancestors. For series → category A →
            // categories, the call on A sees the parent "categories", which is not a category, and
            // returns false. Because that is not null, A gets isexpand="True" and the call on the
            // series returns true. A null result at any level means an exception occurred, and
            // nothing further is expanded.
            bool? result = false;
            try
            {
                if (childElement.ParentNode != null)
                {
                    XmlElement rootElement = childElement.ParentNode as XmlElement;
                    if (rootElement != null)
                    {
                        //親の要素を取得できる場合は再帰呼び出しする。
                        string rootElementName = rootElement.Name;
                        if (rootElementName == "category")
                        {
                            // Only a null result, meaning an exception further up, stops this
                            // level from being expanded; false still counts as success.
                            if (selectCategoryTree(rootElement) != null)
                            {
                                rootElement.SetAttribute("isexpand", "True");
                                return true;
                            }
                            else
                            {
                                return null;
                            }
                        }
                    }
                }
            }
            catch
            {
                // The caller treats null as failure and leaves the series unselected.
                return null;
            }

            return result;
        }
    }
}
