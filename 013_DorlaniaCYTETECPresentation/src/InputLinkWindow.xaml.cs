/*
 * A WPF dialog for creating, editing or copying one link area on a presentation page, and for
 * handing the entered values back to its owner through the public EditItem, DeleteItem, UpdateLink
 * and Canceled handlers. On load, loadLinkSetting fills the controls either from the last-used
 * defaults in InitializePresentation.LinkStatus or from an existing link XmlElement, SetLinkMode
 * switches to polygon editing when a semicolon-separated point list is present, and Window_Loaded
 * then fills the book list from presentation.xml. On closing, the chosen kind, icon, colour and
 * fit are written back to LinkStatus as the defaults for the next new link, unless the close came
 * from the close or delete buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Linq;
using CytetecCommon = Dorlania.CYTETEC.Common;
using Book = Dorlania.CYTETEC.Presentation.Common.Book;
using Dorlania.CYTETEC.Presentation.Classes;
using System.Windows.Data;
using System.Windows.Media;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// InputLinkWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class InputLinkWindow : Window
    {
        /// <summary>
        /// Raised when the user confirms the dialog; the owner reads the controls through this
        /// window before it closes.
        /// </summary>
        public EventHandler EditItem;
        /// <summary>
        /// Raised from Window_Closed on every close, including after EditItem or DeleteItem have
        /// already been raised.
        /// </summary>
        public EventHandler Canceled;
        public EventHandler DeleteItem;
        /// <summary>
        /// Raised by the position-check button with updataLinkElement holding a copy of the link
        /// that carries the current coordinates.
        /// </summary>
        public EventHandler UpdateLink;
        private LinkColorList colorList = new LinkColorList();
        /// <summary>
        /// Taken from the id attribute of the edited link element; stays null for a new link.
        /// </summary>
        public string LinkId { get; private set; }
        /// <summary>
        /// Current page number as text; it defaults to "1" and is replaced by the owner
        /// PresenWindow's NowPage on load.
        /// </summary>
        private string loadPageNo = "1";
        /// <summary>
        /// Book id read from an existing link's bookid child, used to find which book a page link
        /// points to.
        /// </summary>
        private string loadBookId = "";
        /// <summary>
        /// True for a new link. In copy mode it stays false while loading so the existing data
        /// fills the form, and is then set to true so the result is saved as a new link.
        /// </summary>
        public bool NewItem;
        private bool copyMode;
        /// <summary>
        /// Colour hex matched against colorList entries on load; for an existing link it is
        /// replaced by the link's bordercolor value.
        /// </summary>
        private string defaultColorHex;
        /// <summary>
        /// Polygon points as semicolon-separated text; an empty string means the link is a plain
        /// rectangle.
        /// </summary>
        private string polygonString = "";
        private List<polygonList> polygonData;
        private BookSettingData bookSettingData;
        private XmlElement editLinkElement;
        public XmlElement updataLinkElement;
        /// <summary>
        /// Set by the close and delete buttons so Window_Closing skips storing the current choices
        /// as defaults.
        /// </summary>
        private bool cancelClose = false;

        /// <summary>
        /// Prepares a new link: the start point also becomes the icon position, and the delete
        /// button is hidden because there is nothing stored to delete yet.
        /// </summary>
        public InputLinkWindow(System.Windows.Point start, System.Windows.Point end, string colorHex, BookSettingData bookSettingData, string polygonString = "")
        {
            InitializeComponent();
            var start_point = start;
            var end_point = end;

            //設定を今の入力値で上書き
            this.NewItem = true;
            this.defaultColorHex = colorHex;
            this.bookSettingData = bookSettingData;
            this.comboBoxBrushes.DataContext = colorList;
            this.textBoxStartX.Text = start_point.X.ToString();
            this.textBoxStartY.Text = start_point.Y.ToString();
            this.textBoxEndX.Text = end_point.X.ToString();
            this.textBoxEndY.Text = end_point.Y.ToString();
            this.textBoxIconStartX.Text = start_point.X.ToString();
            this.textBoxIconStartY.Text = start_point.Y.ToString();
            this.buttonDelItem.Visibility = Visibility.Hidden;
            this.polygonString = polygonString;
        }

        /// <summary>
        /// Prepares editing (isCopyMode false) or copying of an existing link; the fields are
        /// filled later in Window_Loaded, not here, and only edit mode shows the position-check
        /// button.
        /// </summary>
        public InputLinkWindow(XmlElement linkElement, BookSettingData bookSettingData, bool isCopyMode)
        {
            InitializeComponent();
            this.bookSettingData = bookSettingData;

            this.editLinkElement = linkElement;
            this.copyMode = isCopyMode;
            this.NewItem = false;
            if (isCopyMode == false)
            {
                this.Title = "リンクデータの編集";
                this.buttonPosCheck.Visibility = Visibility.Visible;
                this.Background = Brushes.Lavender;
            }
            else
            {
                this.Title = "リンクデータの複製";
                this.Background = Brushes.Cornsilk;
            }
        }

        /// <summary>
        /// When polygon text is present, parses it into polygonData, turns the form into polygon
        /// mode and derives the rectangle fields from the points.
        /// </summary>
        private void SetLinkMode()
        {
            if (!String.IsNullOrEmpty(polygonString))
            {
                polygonData = new List<polygonList>();
                // A trailing semicolon or empty segment yields an empty string, which the
                // polygonList constructor turns into a (0,0) point rather than throwing.
                string[] splitData = polygonString.Split(';');
                foreach (var data in splitData)
                {
                    try
                    {
                        polygonData.Add(new polygonList(data));
                    }
                    catch
                    {
                    }
                }
                // Polygon mode is entered only if at least one point was added; otherwise the
                // rectangle controls stay as they are.
                if (polygonData.Count > 0)
                {
                    // Overwrites the start and end text boxes with the bounding box of the points,
                    // so the icon position below copies the box's top-left corner for a new link.
                    setRectSize();
                    if (NewItem)
                    {
                        textBoxIconStartX.Text = textBoxStartX.Text;
                        textBoxIconStartY.Text = textBoxStartY.Text;
                    }
                    stackPanelStartPoint.Visibility = Visibility.Hidden;
                    stackPanelEndPoint.Visibility = Visibility.Hidden;
                    borderImage.Visibility = Visibility.Hidden;
                    gridMaterial.Visibility = Visibility.Hidden;
                    // The grid is bound to the same list instance, so cell edits change
                    // polygonData directly through the X and Y setters of polygonList.
                    dataGridPolygon.Visibility = Visibility.Visible;
                    dataGridPolygon.ItemsSource = polygonData;
                }
            }
        }

        /// <summary>
        /// Order matters here: loadLinkSetting runs first because it may load polygonString,
        /// defaultColorHex and loadBookId from the existing link, and SetLinkMode and the colour
        /// lookup depend on those values.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var ownerWindow = this.Owner as PresenWindow;
            if (ownerWindow != null)
                loadPageNo = ownerWindow.NowPage.ToString();
            loadLinkSetting();
            SetLinkMode();
            // Selects the colour whose Hex equals defaultColorHex; if none matches, the combo box
            // keeps whatever index loadLinkSetting gave it.
            LinkColor brushesfound = colorList.Find(color => color.Hex == defaultColorHex);
            if (brushesfound != null)
                comboBoxBrushes.SelectedItem = brushesfound;

            var bookRoot = CytetecCommon.IO.Path.CombinePath(true, bookSettingData.DataDirectoryPath, "presentation.xml");
            var pkgRoot = CytetecCommon.IO.Path.CombinePath(true, bookSettingData.DataDirectoryPath, "inst_package.xml");
            if (!string.IsNullOrEmpty(bookRoot))
            {
                string selectedBookDirectory = "";
                // An existing page link shows its stored target book; every other case, including
                // any new link, starts from the book currently open.
                if (!(NewItem == false && radioButtonPage.IsChecked == true))
                {
                    selectedBookDirectory = bookSettingData.BookDirectoryPath;
                }
                else
                {
                    if (!String.IsNullOrEmpty(loadBookId))
                    {
                        // Looks up the stored book id; if nothing is found, selectedBookDirectory
                        // stays empty and the lookup below falls back to the current book.
                        var result = new Book.BookInfo(loadBookId);
                        if (result != null)
                        {
                            selectedBookDirectory = result.BookDirectory;
                        }
                    }
                }


                Binding binding = new Binding();

                XmlDocument xmlSample = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the file are not
                // fetched while loading.
                xmlSample.XmlResolver = null;
                try
                {
                    xmlSample.Load(bookRoot);
                }
                catch
                {
                    MessageBoxEx.Show(this, "書籍の一覧の取得に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel, "OK");
                    // Even on this early return a copy must still end as a new link, so the flag
                    // is switched here as well as at the end of the method.
                    if (copyMode)
                    {
                        this.NewItem = true;
                    }
                    return;
                }

                XmlDocument works = new XmlDocument();
                XmlDocumentFragment xfrag = works.CreateDocumentFragment();

                //package IDを付加
                XmlNodeList nodeList = xmlSample.SelectNodes("//book");
                string pkgID = "";
                foreach (XmlNode elem in nodeList)
                {
                    if (elem.ParentNode != null && elem.ParentNode.ParentNode != null)
                    {
                        pkgID = ((XmlElement)elem.ParentNode.ParentNode).GetAttribute("id");
                        if (!String.IsNullOrEmpty(pkgID))
                        {
                            ((XmlElement)elem).SetAttribute("package", pkgID);
                        }
                    }
                }

                //一時ファイルにxmlを書き出して結合
                xfrag.InnerXml = "<books />";
                works.AppendChild(xfrag);
                foreach (XmlElement element in nodeList)
                {
                    xfrag.InnerXml = element.OuterXml;
                    works.DocumentElement.AppendChild(xfrag);
                }
                // The gathered books are reparsed as LINQ to XML, so the combo box items are
                // XElement objects and SelectedItem can be set to one of them.
                var bookData = XElement.Parse(works.DocumentElement.OuterXml);

                //選択識別用にパスを書籍IDに変換追加
                if (bookData != null)
                {
                    XElement bookRecord = null;
                    //書籍選択
                    try
                    {
                        // First throws when no book has a matching directory attribute, and a book
                        // without that attribute makes Value throw; both cases show the warning
                        // and leave bookRecord null.
                        bookRecord = (from target in bookData.Elements("book")
                                      where target.Attribute("directory").Value == selectedBookDirectory
                                      select target).First();
                    }
                    catch
                    {
                        MessageBoxEx.Show(this, "書籍の一覧の取得に失敗したか、登録した書籍が現在インストールされていません。", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel, "OK");
                        bookRecord = null;
                    }
                    try
                    {
                        // Falls back to the book currently open; if that also fails, the outer
                        // catch shows a message and the list is left unbound.
                        if (bookRecord == null)
                        {
                            bookRecord = (from target in bookData.Elements("book")
                                          where target.Attribute("directory").Value == bookSettingData.BookDirectoryPath
                                          select target).First();
                        }
                        var collection = from target in bookData.Elements("book")
                                         select target;
                        if (collection != null)
                        {
                            // The binding source is the lazy LINQ query over bookData, so the
                            // combo box enumerates the book elements themselves.
                            binding.Source = collection;
                            this.comboBoxPage.SetBinding(ComboBox.ItemsSourceProperty, binding);
                            this.comboBoxPage.Items.Refresh();
                            if (bookRecord != null)
                            {
                                comboBoxPage.SelectedItem = bookRecord;
                            }
                        }
                    }
                    catch
                    {
                        MessageBoxEx.Show(this, "書籍の一覧の取得に失敗しました。");
                    }
                }
                // The book list is shown only for page links; radiobuttonkind_Checked handles
                // visibility when the kind changes later.
                if (radioButtonPage.IsChecked == true)
                {
                    gridBookList.Visibility = Visibility.Visible;
                }
            }
            //マテリアル
            var coordinates = " coordinates=\"" + this.textBoxStartX.Text + "," + this.textBoxStartY.Text + "," + this.textBoxEndX.Text + "," + this.textBoxEndY.Text + "\"";
            var pack = " bookid=\"" + bookSettingData.BookId + "\"";
            textBoxMaterial.Text = "kind=\"mask\" data=\"" + loadPageNo + "\"" + coordinates + pack;
            // After the form is filled from the source link, the copy is treated as a new link
            // from here on.
            if (copyMode)
            {
                this.NewItem = true;
            }
        }

        /// <summary>
        /// Saves the current choices into InitializePresentation.LinkStatus so loadLinkSetting can
        /// reuse them for the next new link; this happens when the dialog is confirmed or closed
        /// from the title bar, but not after the close or delete buttons.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (cancelClose == false)
            {
                foreach (UIElement element in this.wrapPanelKind.Children)
                {
                    var radioButton = element as RadioButton;
                    if (radioButton != null)
                    {
                        if (radioButton.IsChecked == true && radioButton.Tag != null)
                        {
                            // Only the first checked radio button that has a Tag is stored; its
                            // Tag is the kind string that loadLinkSetting matches against later.
                            InitializePresentation.LinkStatus.kind = radioButton.Tag.ToString();
                            break;
                        }
                    }
                }
                InitializePresentation.LinkStatus.PageTarget = this.checkBoxPageTarget.IsChecked;
                var selectItuem = this.comboBoxIconType.SelectedItem as ComboBoxItem;
                if (selectItuem != null)
                {
                    InitializePresentation.LinkStatus.IconType = selectItuem.Tag.ToString();
                }
                else
                {
                    // With no icon type selected, "border" is stored, the same default
                    // loadLinkSetting starts from.
                    InitializePresentation.LinkStatus.IconType = "border";
                }
                // Stored as an index, not a colour, and reapplied to comboBoxBrushes by index when
                // the next new link is loaded.
                InitializePresentation.LinkStatus.IconBrushes = this.comboBoxBrushes.SelectedIndex;
                foreach (UIElement element in this.stackPanelFitType.Children)
                {
                    var radioButton = element as RadioButton;
                    if (radioButton != null)
                    {
                        if (radioButton.IsChecked == true && radioButton.Tag != null)
                        {
                            InitializePresentation.LinkStatus.fit = radioButton.Tag.ToString();
                            break;
                        }
                    }
                }
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Canceled(this, e);
            if (Owner != null)
                Owner.Activate();
        }

        /// <summary>
        /// Fills the kind, fit, icon type, data and coordinate controls. Defaults are kind "file",
        /// fit "fit" and icon type "border"; a new link overrides them from LinkStatus once a kind
        /// has been stored there, and an existing link overrides them from its child elements.
        /// </summary>
        private void loadLinkSetting()
        {
            string kind = "file";
            string data = "";
            string borderType = "border";
            string fit = "fit";
            if (NewItem)
            {
                // LinkStatus is used only after a dialog has closed and stored a kind; before that
                // the built-in defaults apply.
                if (!String.IsNullOrEmpty(InitializePresentation.LinkStatus.kind))
                {
                    kind = InitializePresentation.LinkStatus.kind;
                    // A contentname link targets the current page, so the data field is pre-filled
                    // with the page number.
                    if (kind == "contentname") { data = loadPageNo; }
                    borderType = InitializePresentation.LinkStatus.IconType;
                    this.checkBoxPageTarget.IsChecked = InitializePresentation.LinkStatus.PageTarget;
                    this.comboBoxBrushes.SelectedIndex = InitializePresentation.LinkStatus.IconBrushes;
                    fit = InitializePresentation.LinkStatus.fit;
                }
            }
            else
            {
                // The kind comes from the link's own kind child; if it has none, the "file"
                // default stays.
                var kindNode = editLinkElement.SelectSingleNode("./kind");
                if (kindNode != null)
                {
                    kind = kindNode.InnerText;
                }
            }
            //種類
            if (kind != null)
            {
                foreach (UIElement element in this.wrapPanelKind.Children)
                {
                    var radioButton = element as RadioButton;
                    if (radioButton != null && radioButton.Tag != null && radioButton.Tag.ToString() == kind)
                    {
                        radioButton.IsChecked = true;
                        break;
                    }
                }
            }
            // 既存データを読み込む
            if (NewItem == false && editLinkElement != null)
            {
                string linktarget = editLinkElement.GetAttribute("linktarget");
                // Only the value "self" clears the page-target check box; any other value leaves
                // it as set in the window markup.
                if (linktarget == "self")
                {
                    this.checkBoxPageTarget.IsChecked = false;
                }
                this.LinkId = editLinkElement.GetAttribute("id");
                // Reads each child element by name; unknown names are ignored, and a repeated name
                // keeps the last value read.
                foreach (XmlNode node in editLinkElement)
                {
                    switch (node.Name)
                    {
                        case "sx":
                            this.textBoxStartX.Text = node.InnerText;
                            break;
                        case "sy":
                            this.textBoxStartY.Text = node.InnerText;
                            break;
                        case "ex":
                            this.textBoxEndX.Text = node.InnerText;
                            break;
                        case "ey":
                            this.textBoxEndY.Text = node.InnerText;
                            break;
                        case "iconsx":
                            this.textBoxIconStartX.Text = node.InnerText;
                            break;
                        case "iconsy":
                            this.textBoxIconStartY.Text = node.InnerText;
                            break;
                        case "data":
                            data = node.InnerText;
                            break;
                        case "bordertype":
                            borderType = node.InnerText;
                            break;
                        case "bordercolor":
                            // Turns a "0x" prefix into "#FF", e.g. "0x336699" becomes "#FF336699",
                            // so the value can be compared with the Hex of the colorList entries.
                            defaultColorHex = node.InnerText.Replace("0x", "#FF");
                            break;
                        case "fit":
                            fit = node.InnerText;
                            break;
                        case "bookid":
                            loadBookId = node.InnerText;
                            break;
                        case "polygon":
                            polygonString = node.InnerText;
                            break;
                    }
                }
                this.textBoxName.Text = editLinkElement.GetAttribute("name");
                this.textBoxTitle.Text = editLinkElement.GetAttribute("title");
            }
            this.comboBoxBrushes.DataContext = colorList;
            //フィット
            foreach (UIElement element in this.stackPanelFitType.Children)
            {
                var radioButton = element as RadioButton;
                if (radioButton != null && radioButton.Tag != null && radioButton.Tag.ToString() == fit)
                {
                    radioButton.IsChecked = true;
                    break;
                }
            }
            // A blind link has no icon, so its icon type is not restored; radiobuttonkind_Checked
            // also disables the icon combo box for that kind.
            if (this.radioButtonBlind.IsChecked != true)
            {
                // The loop does not stop at the first match, so every item whose Tag equals
                // borderType is marked selected.
                foreach (ComboBoxItem item in this.comboBoxIconType.Items)
                {
                    if (item.Tag != null && item.Tag.ToString() == borderType)
                    {
                        item.IsSelected = true;
                    }
                }
            }
            this.textBoxNewItemData.Text = data;
        }

        /// <summary>
        /// Opens a file picker beginning at the folder of the path already entered, resolved under
        /// the content directory, or at the content directory itself when the field is empty.
        /// </summary>
        private void buttonNewItemdlg_Click(object sender, RoutedEventArgs e)
        {
            // 既存のデータ確定まではフォルダパスを維持
            string initFolderPath = null;
            if (!string.IsNullOrEmpty(this.textBoxNewItemData.Text))
                initFolderPath = CytetecCommon.IO.Path.CombinePath(true, this.bookSettingData.ContentDirectoryPath
                    , System.IO.Path.GetDirectoryName(this.textBoxNewItemData.Text));
            string folderPath = initFolderPath ?? this.bookSettingData.ContentDirectoryPath;

            var openDialog = new System.Windows.Forms.OpenFileDialog();
            openDialog.Filter = "全てのファイル(*.*)|*.*";
            openDialog.InitialDirectory = folderPath;
            openDialog.FileName = System.IO.Path.GetFileName(this.textBoxNewItemData.Text);

            if (openDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string newFilePath = openDialog.FileName;

                // ファイルかコピーモードかつ、Contentフォルダ配下のファイル指定であるとき
                if (this.radioButtonFile.IsChecked == true || this.radioButtonCopy.IsChecked == true)
                {
                    string baseDirectoryPath = "\\Content\\".ToUpper();
                    int baseDirectoryIndex = newFilePath.ToUpper().IndexOf(baseDirectoryPath);

                    // Requires a Content segment after the first character; a file outside any
                    // Content folder is rejected and the field is left unchanged.
                    if (baseDirectoryIndex > 0)
                    {
                        newFilePath = newFilePath.Remove(0, baseDirectoryIndex + baseDirectoryPath.Length);
                        // Strips any separators left at the front so the stored value never begins
                        // with a slash or backslash.
                        while (newFilePath.StartsWith("\\") || newFilePath.StartsWith("/"))
                        {
                            newFilePath = newFilePath.Remove(0, 1);
                        }
                    }
                    else
                    {
                        MessageBoxEx.Show(this, "指定場所にContentフォルダが存在しません。\n登録データはContentフォルダに置いてください。");
                        return;
                    }
                }
                // For other kinds the full path returned by the dialog is stored as it is.
                this.textBoxNewItemData.Text = newFilePath;
            }
        }

        /// <summary>
        /// Shared handler for the kind radio buttons. Once the window is loaded, each change clears
        /// the data, name and title fields, resets the icon type to the first entry and shows the
        /// default panels, and then each kind hides or shows its own controls.
        /// </summary>
        private void radiobuttonkind_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is RadioButton && this.IsLoaded)
            {
                this.textBoxNewItemData.Text = "";
                if (((RadioButton)sender).IsChecked == true)
                {
                    this.comboBoxIconType.SelectedIndex = 0;
                    this.comboBoxIconType.IsEnabled = true;
                    this.textBoxNewItemData.Visibility = Visibility.Visible;
                    this.gridBookList.Visibility = Visibility.Hidden;
                    this.gridContentName.Visibility = Visibility.Hidden;
                    this.gridContentTitle.Visibility = Visibility.Visible;
                    if (((RadioButton)sender).Tag != null)
                    {
                        this.textBoxName.Text = string.Empty;
                        this.textBoxTitle.Text = string.Empty;
                        switch (((RadioButton)sender).Tag.ToString())
                        {
                            case "file":
                                this.stackPanelPageTarget.Visibility = Visibility.Visible;
                                break;
                            case "http":
                                // A web link starts with the scheme already typed for the user to
                                // complete.
                                this.textBoxNewItemData.Text = "http://";
                                this.stackPanelPageTarget.Visibility = Visibility.Hidden;
                                this.gridContentTitle.Visibility = Visibility.Hidden;
                                break;
                            case "blind":
                                this.textBoxNewItemData.Visibility = Visibility.Hidden;
                                this.comboBoxIconType.IsEnabled = false;
                                this.stackPanelPageTarget.Visibility = Visibility.Hidden;
                                this.gridContentTitle.Visibility = Visibility.Hidden;
                                break;
                            case "contentname":
                                this.textBoxNewItemData.Visibility = Visibility.Hidden;
                                this.gridContentName.Visibility = Visibility.Visible;
                                this.gridContentTitle.Visibility = Visibility.Hidden;
                                // Content-name and page links start with the current page number
                                // as their data.
                                this.textBoxNewItemData.Text = loadPageNo;
                                break;
                            case "page":
                                this.stackPanelPageTarget.Visibility = Visibility.Visible;
                                this.gridBookList.Visibility = Visibility.Visible;
                                this.textBoxNewItemData.Text = loadPageNo;
                                this.gridContentTitle.Visibility = Visibility.Hidden;
                                break;
                            case "flashcard":
                                this.stackPanelPageTarget.Visibility = Visibility.Hidden;
                                break;
                            case "fillborder":
                                this.textBoxNewItemData.Visibility = Visibility.Hidden;
                                this.gridContentName.Visibility = Visibility.Hidden;
                                this.gridContentTitle.Visibility = Visibility.Hidden;
                                this.stackPanelPageTarget.Visibility = Visibility.Hidden;
                                // A fill-border link always uses the fill-with-comment icon type,
                                // chosen here instead of the first entry selected above.
                                this.comboBoxItemFillWithComment.IsSelected = true;
                                break;
                        }
                    }
                }
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            // Marks the close as a cancel so Window_Closing does not store the current choices as
            // defaults.
            this.cancelClose = true;
            this.Close();
        }

        /// <summary>
        /// Validates and confirms the dialog. Polygon links first have their bounding box refreshed
        /// from the edited points, then the four coordinates must parse as numbers; a parse failure
        /// shows a message and the window stays open.
        /// </summary>
        private void buttonNewItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (polygonData != null)
                {
                    setRectSize();
                }
                System.Windows.Point start = new System.Windows.Point(double.Parse(textBoxStartX.Text), double.Parse(textBoxStartY.Text));
                System.Windows.Point end = new System.Windows.Point(double.Parse(textBoxEndX.Text), double.Parse(textBoxEndY.Text));
                // Index 0 of the icon type list is the frame type here, and a frame needs an area;
                // e.g. start (50,50) and end (50,50) is allowed only when an icon type is
                // selected.
                if (this.comboBoxIconType.SelectedIndex == 0 && start.Equals(end))
                {
                    MessageBoxEx.Show(this, "リンクの種類が枠に設定されていますが始点と終点が同じです。\n始点と終点を同じに出来るのはアイコン選択時のみです。");
                    return;
                }
                if (string.IsNullOrEmpty(textBoxNewItemData.Text))
                {
                    // An empty data field is replaced by a single space before EditItem reads it.
                    textBoxNewItemData.Text = " ";
                }
                EditItem(this, e);
                // cancelClose stays false, so confirming also stores the current choices as
                // defaults in Window_Closing.
                Close();
            }
            catch (FormatException)
            {
                MessageBoxEx.Show(this, "入力された値が数値ではありませんでした。\n正しい値を入力してください。");
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, "不明なエラーが発生しました。" + "\n\n【エラー詳細】\n" + ex.Message,
                    MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel, "OK");
            }
        }

        /// <summary>
        /// Asks for confirmation; only a Yes answer raises DeleteItem, and the close that follows
        /// skips storing defaults.
        /// </summary>
        private void buttonDelItem_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBoxEx.Show(this, "この操作は元に戻せません。"
                + "\n\nこのリンクを削除してもよろしいですか？",
                MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Cancel, "OK") == MessageBoxResult.Yes)
            {
                DeleteItem(this, e);
                cancelClose = true;
                Close();
            }
        }

        private void buttonMaterialCopy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clipboard access can fail, for example when another process holds the clipboard,
                // so failures are reported instead of thrown.
                Clipboard.SetText(textBoxMaterial.Text);
                MessageBoxEx.Show(this, "コピーしました。");
            }
            catch
            {
                MessageBoxEx.Show(this, "コピーに失敗しました。",
                    MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel, "OK");
            }
        }

        /// <summary>
        /// Lets the owner preview the new position of an existing link: a deep copy of the edited
        /// element gets the six current coordinate values, while editLinkElement itself stays
        /// unchanged.
        /// </summary>
        private void buttonPosCheck_Click(object sender, RoutedEventArgs e)
        {
            // コピー
            this.updataLinkElement = this.editLinkElement.CloneNode(true) as XmlElement;
            if (this.updataLinkElement == null)
            {
                return;
            }

            // 表示位置を更新
            string[] xmlTagTable = { "sx", "sy", "ex", "ey", "iconsx", "iconsy" };
            string[] textBoxTable = { this.textBoxStartX.Text, this.textBoxStartY.Text, this.textBoxEndX.Text, this.textBoxEndY.Text, this.textBoxIconStartX.Text, this.textBoxIconStartY.Text };
            for (int i = 0; i < textBoxTable.Length; i++)
            {
                XmlElement tagElement = this.updataLinkElement.SelectSingleNode("//" + xmlTagTable[i]) as XmlElement;
                tagElement.InnerText = textBoxTable[i];
            }
            this.UpdateLink(this, e);
        }

        /// <summary>
        /// Returns the points joined by semicolons in list order, each written with Point.ToString,
        /// or null when there are no points so the caller can tell a rectangle link apart.
        /// </summary>
        public string GetPolygonString()
        {
            if (this.polygonData != null && this.polygonData.Count > 0)
            {
                string returnValue = "";
                foreach (var data in this.polygonData)
                {
                    returnValue = returnValue + data.Coordinate.ToString() + ";";
                }
                // Drops the trailing semicolon added after the last point.
                return returnValue.Substring(0, returnValue.Length - 1);
            }
            return null;
        }

        /// <summary>
        /// Sets the rectangle fields to the bounding box of the polygon, each bound truncated to an
        /// integer; e.g. points (10,20), (30,5) and (25,40) give a start of (10,5) and an end of
        /// (30,40).
        /// </summary>
        public void setRectSize()
        {
            // With a single point there is no box, so the rectangle fields keep their values;
            // polygonData must be non-null before this is called.
            if (polygonData.Count > 1)
            {
                // The minimums start at int.MaxValue so the first point always replaces them; the
                // maximums start at 0.
                int StartX = int.MaxValue, StartY = int.MaxValue, EndX = 0, EndY = 0;
                foreach (var data in polygonData)
                {
                    if (StartX > data.Coordinate.X)
                    {
                        StartX = (int)data.Coordinate.X;
                    }
                    if (EndX < data.Coordinate.X)
                    {
                        EndX = (int)data.Coordinate.X;
                    }
                    if (StartY > data.Coordinate.Y)
                    {
                        StartY = (int)data.Coordinate.Y;
                    }
                    if (EndY < data.Coordinate.Y)
                    {
                        EndY = (int)data.Coordinate.Y;
                    }
                }
                textBoxStartX.Text = StartX.ToString();
                textBoxStartY.Text = StartY.ToString();
                textBoxEndX.Text = EndX.ToString();
                textBoxEndY.Text = EndY.ToString();
            }
        }

        /// <summary>
        /// One editable polygon vertex. X and Y expose the coordinate as integer text for the data
        /// grid, while Coordinate keeps the double values used by setRectSize and GetPolygonString.
        /// </summary>
        private class polygonList
        {
            public System.Windows.Point Coordinate { get; private set; }

            /// <summary>
            /// Text that Point.Parse cannot read becomes the origin (0,0) instead of throwing, so
            /// such an entry still adds a vertex.
            /// </summary>
            public polygonList(string coordinateString)
            {
                try
                {
                    this.Coordinate = System.Windows.Point.Parse(coordinateString);
                }
                catch
                {
                    this.Coordinate = new System.Windows.Point(0, 0);
                }
            }
            /// <summary>
            /// The getter truncates toward zero, e.g. 12.7 is shown as "12"; the setter accepts
            /// only integer text and keeps the old value for anything else.
            /// </summary>
            public string X
            {
                get { return ((int)Coordinate.X).ToString(); }
                set
                {
                    try
                    {
                        int num = int.Parse(value);
                        this.Coordinate = new System.Windows.Point(num, this.Coordinate.Y);
                    }
                    catch { }
                }
            }
            /// <summary>
            /// Works like X for the vertical coordinate, keeping X unchanged when Y is set.
            /// </summary>
            public string Y
            {
                get { return ((int)Coordinate.Y).ToString(); }
                set
                {
                    try
                    {
                        int num = int.Parse(value);
                        this.Coordinate = new System.Windows.Point(this.Coordinate.X, num);
                    }
                    catch { }
                }
            }
        }
    }
}
