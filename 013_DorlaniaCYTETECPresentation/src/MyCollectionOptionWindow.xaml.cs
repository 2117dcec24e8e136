/*
 * Provides a modal WPF dialog for editing a collection of directories and items stored as XML in
 * mycollection.xml under the presentation's data save path. The constructor loads the file into a
 * baseline XmlDocument and binds a separate copy to an XmlDataProvider, so every edit in the tree
 * and list changes only that copy until Save writes it back to disk. Window_Loaded creates a
 * MyCollection helper that receives the working document and the tree, root item and list
 * controls, and most event handlers here only forward to it. Those handlers depend on
 * Window_Loaded having created the helper first. On close, the owner window is re-enabled and
 * activated.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Dorlania.CYTETEC.Common.IO;
using Dorlania.CYTETEC.Common.Object;
using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Common.Tool;
using Dorlania.CYTETEC.Presentation.Common.Xml;
using System.Xml;

namespace Dorlania.CYTETEC.Presentation
{
    public partial class MyCollectionOptionWindow : Window
    {
        /// <summary>
        /// Book settings given by the caller; when null, Window_Loaded does not create the helper.
        /// </summary>
        private BookSettingData bookSettingData;
        /// <summary>
        /// Full path of the collection file; when empty, the editing controls are disabled and
        /// nothing is loaded.
        /// </summary>
        private string myCollectionDocumentPath;
        /// <summary>
        /// Baseline copy as read from disk; it is overwritten only in buttonSave_Click, so closing
        /// without saving leaves the file unchanged.
        /// </summary>
        private XmlDocument defaultMyCollectionDocument;
        /// <summary>
        /// Provider taken from the window resource "myCollectionData"; its Document is the working
        /// copy that the UI edits.
        /// </summary>
        private XmlDataProvider xmlMyCollectionData;
        /// <summary>
        /// Helper that carries out tree and list operations; it is assigned only in Window_Loaded,
        /// and only when there was no load error and bookSettingData is not null.
        /// </summary>
        private MyCollection myCollectionClass;
        /// <summary>
        /// Set when the file cannot be loaded; Window_Loaded then closes the window.
        /// </summary>
        private bool isError;
        /// <summary>
        /// Page number passed to the constructor and handed on to the new-item, edit-item and
        /// delete operations.
        /// </summary>
        private int leftPageNo;
        /// <summary>
        /// Read from an owning PresenWindow on load; it stays 0 for any other owner.
        /// </summary>
        private int rightPageNo;

        public MyCollectionOptionWindow(BookSettingData bookSettingData, int pageNo)
        {
            InitializeComponent();
            // The combo box handler is attached only in Window_Loaded, so the starting icon view
            // is set here directly.
            changeView("IconView");
            xmlMyCollectionData = (XmlDataProvider)this.Resources["myCollectionData"];
            myCollectionDocumentPath = Path.CombinePath(false, new string[] { InitializePresentation.DataSavePath, "mycollection.xml" });
            // With no path, the tree, item grid and Save button are disabled, but isError stays
            // false, so the window still opens.
            if (string.IsNullOrEmpty(myCollectionDocumentPath))
            {
                borderFolderTree.IsEnabled = false;
                gridItem.IsEnabled = false;
                buttonSave.IsEnabled = false;
                textBlockGuide.Visibility = Visibility.Hidden;
            }
            else
            {
                defaultMyCollectionDocument = new XmlDocument();
                // Any exception from Load, such as a missing or malformed file, is caught,
                // reported, and turned into the isError flag.
                try
                {
                    defaultMyCollectionDocument.Load(myCollectionDocumentPath);
                }
                catch
                {
                    MessageBoxEx.Show(this, "マイコレクションの情報取得に失敗しました。");
                    isError = true;
                }
                if (!isError)
                {
                    // Re-parsing the baseline's InnerXml gives an independent working document, so
                    // UI edits cannot reach the baseline before Save.
                    XmlDocument document = new XmlDocument();
                    document.LoadXml(defaultMyCollectionDocument.InnerXml);
                    xmlMyCollectionData.Document = document;
                    XmlNodeList directories = xmlMyCollectionData.Document.SelectNodes("//directory");
                    if (directories != null)
                    {
                        // Every directory element in the working copy gets isselected="False";
                        // because Save copies the working XML back, the attribute is also written
                        // to the file.
                        Dorlania.CYTETEC.Common.Xml.Attribute.AddAttributeData(directories, "isselected", "False");
                    }
                }
            }
            this.bookSettingData = bookSettingData;
            leftPageNo = pageNo;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The load error found in the constructor is acted on here, once the window is loaded,
            // by closing it at once.
            if (isError)
            {
                Close();
                return;
            }
            if (bookSettingData != null)
            {
                // The helper works on the same working document that the provider exposes, so its
                // changes appear through the XML bindings.
                myCollectionClass = new MyCollection(this, xmlMyCollectionData.Document, MyCollectionTree, listBoxItemRootItem, ListViewItemPreview);
                if (Owner is PresenWindow)
                {
                    rightPageNo = ((PresenWindow)Owner).NowRightPageNo;
                }
            }
            // Subscribing only after load means selection changes made during initialisation do
            // not call changeView.
            comboBoxViewStyle.SelectionChanged += new SelectionChangedEventHandler(comboBoxViewStyle_SelectionChanged);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Returns use and focus to the owner window once this dialog has closed.
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Activate();
            }
        }

        private void comboBoxViewStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox)
            {
                ComboBoxItem item = ((ComboBox)sender).SelectedItem as ComboBoxItem;
                // The selected item's Tag holds the resource key of the ViewBase to show; items
                // without a Tag are ignored.
                if (item != null && item.Tag != null)
                {
                    changeView(item.Tag.ToString());
                }
            }
        }

        private void changeView(string str)
        {
            // FindResource throws if the key is missing; a resource that is not a ViewBase gives
            // null through the as cast.
            ListViewItemPreview.View = ListViewItemPreview.FindResource(str) as ViewBase;
        }

        /// <summary>
        /// This handler and the ones that follow pass list and tree mouse, drag, key and edit
        /// events straight to the helper.
        /// </summary>
        private void ListViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            myCollectionClass.Item_PreviewMouseLeftButtonDown(sender, e);
        }

        private void ListViewItem_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            myCollectionClass.Item_PreviewMouseMove(sender, e);
        }

        private void ListViewItem_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            myCollectionClass.Item_QueryContinueDrag();
        }

        private void MyCollectionTreeItem_DragEnter(object sender, DragEventArgs e)
        {
            myCollectionClass.Directory_DragEnter(e);
        }

        private void MyCollectionTreeItem_DragLeave(object sender, DragEventArgs e)
        {
            myCollectionClass.Directory_DragLeave();
        }

        private void MyCollectionTreeItem_Drop(object sender, DragEventArgs e)
        {
            myCollectionClass.Directory_Drop(sender, e);
        }

        private void MyCollectionTreeItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            myCollectionClass.Directory_PreviewMouseLeftButtonDown(sender, e);
        }

        private void MyCollectionTreeItem_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            myCollectionClass.Directory_PreviewMouseMove(sender, e);
        }

        private void MyCollectionTreeItem_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            myCollectionClass.Directory_QueryContinueDrag();
        }

        private void MyCollectionTreeItem_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            myCollectionClass.Directory_PreviewMouseRightButtonDown(sender);
        }

        private void MyCollectionTreeItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            myCollectionClass.Directory_MouseDoubleClick(sender, e);
        }

        private void MyCollectionTreeItem_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            myCollectionClass.Directory_PreviewKeyDown(e);
        }

        private void textBlockEdit_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            myCollectionClass.textEdit_PreviewKeyDown(sender, e);
        }

        private void textBlockEdit_LostFocus(object sender, RoutedEventArgs e)
        {
            myCollectionClass.textEdit_LostFocus(sender, e);
        }

        private void buttonNewDirectory_Click(object sender, RoutedEventArgs e)
        {
            // The button and the context menu item both create a directory with the same default
            // title.
            createDirectory("新しいフォルダー");
        }

        private void menuItemNewDirectory_Click(object sender, RoutedEventArgs e)
        {
            createDirectory("新しいフォルダー");
        }

        private void menuItemTreeRenameDirectory_Click(object sender, RoutedEventArgs e)
        {
            myCollectionClass.RenameDirectory_Click(sender);
        }

        private void buttonDeleteDirectory_Click(object sender, RoutedEventArgs e)
        {
            deleteDirectory();
        }

        private void menuItemTreeDelDirectory_Click(object sender, RoutedEventArgs e)
        {
            deleteDirectory();
        }

        private void menuItemListEditItem_Click(object sender, RoutedEventArgs e)
        {
            // The list shows XML elements from the working document, so the selected item is cast
            // to XmlElement; a null result falls through to the selection prompt.
            XmlElement element = ListViewItemPreview.SelectedItem as XmlElement;
            if (element != null)
            {
                // bool.Parse accepts "True" or "false" in any letter case; any other text, such as
                // "yes", throws and is treated as false.
                string content = element.GetAttribute("sukencontent");
                bool isContent = false;
                if (!string.IsNullOrEmpty(content))
                {
                    try
                    {
                        isContent = bool.Parse(content);
                    }
                    catch
                    {
                        isContent = false;
                    }
                }
                // Items marked as presentation content can only be deleted, so editing is refused
                // for them.
                if (isContent)
                {
                    MessageBoxEx.Show(this, "このアイテムはプレゼンテーション内のコンテンツを\n表示するアイテムのため、削除のみ可能です。");
                    return;
                }
                // The edit dialog is modal and owned by this window, and it receives the selected
                // element to edit.
                new MyCollectionInputWindow(bookSettingData, leftPageNo, element) { Owner = this }.ShowDialog();
                return;
            }
            MessageBoxEx.Show(this, "変更するアイテムを選択して下さい。");
        }

        private void menuItemListDelItem_Click(object sender, RoutedEventArgs e)
        {
            deleteItem();
        }

        private void buttonDelItem_Click(object sender, RoutedEventArgs e)
        {
            deleteItem();
        }

        private void menuItemNewItem_Click(object sender, RoutedEventArgs e)
        {
            myCollectionClass.NewItem(bookSettingData, leftPageNo);
        }

        private void createDirectory(string newTitle)
        {
            myCollectionClass.CreateDirectory(newTitle);
        }

        private void deleteDirectory()
        {
            myCollectionClass.DeleteDirectory();
        }

        private void deleteItem()
        {
            // Deletion needs the book id and both page numbers, the right one taken from the owner
            // in Window_Loaded.
            myCollectionClass.DeleteItem(bookSettingData.BookId, leftPageNo, rightPageNo);
        }

        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            // The working XML is copied into the baseline and then saved; the window closes
            // whether or not the save succeeds.
            defaultMyCollectionDocument.LoadXml(xmlMyCollectionData.Document.InnerXml);
            if (!Document.Save(defaultMyCollectionDocument, myCollectionDocumentPath))
            {
                MessageBoxEx.Show(this, "変更の保存に失敗しました。", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
            }
            Close();
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void MyCollectionTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A null new value while listBoxRoot still has a selection comes from
            // listBoxItemRootItem_Selected clearing the tree selection, so the list and buttons
            // are left in their root state.
            if (e.NewValue == null && listBoxRoot.SelectedItem != null)
            {
                return;
            }
            // A real tree selection refreshes the list and makes its context menu visible again.
            myCollectionClass.UpdateListView();
            contextMenuList.IsOpen = false;
            contextMenuList.Visibility = Visibility.Visible;
            // Moving from the root item to a directory deselects the root and re-enables the item
            // buttons that root selection had turned off.
            if (listBoxRoot.SelectedItem != null)
            {
                listBoxRoot.SelectedIndex = -1;
                buttonNewItem.IsEnabled = true;
                buttonNewItem.Opacity = 1d;
                buttonReNewItem.IsEnabled = true;
                buttonReNewItem.Opacity = 1d;
                buttonDelItem.IsEnabled = true;
                buttonDelItem.Opacity = 1d;
                textBlockGuide.Visibility = Visibility.Hidden;
            }
            myCollectionClass.Directory_SelectedItemChanged(new Button[] { buttonDeleteDirectory, buttonNewDirectory });
        }

        private void MyCollectionTree_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Any mouse press on the tree takes the selected tree item out of text-editing mode
            // before the press is handled.
            TreeViewItem selectedItem = Dorlania.CYTETEC.Common.Object.Control.SearchSelectItem(MyCollectionTree);
            if (selectedItem != null)
            {
                myCollectionClass.ChangeEditableModeTreeText(selectedItem, false);
            }
        }

        private void Grid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The same exit from editing mode is applied to presses anywhere in the grid.
            TreeViewItem selectedItem = Dorlania.CYTETEC.Common.Object.Control.SearchSelectItem(MyCollectionTree);
            if (selectedItem != null)
            {
                myCollectionClass.ChangeEditableModeTreeText(selectedItem, false);
            }
        }

        private void listBoxItemRootItem_Selected(object sender, RoutedEventArgs e)
        {
            // The null check on MyCollectionTree is there because this handler may run before that
            // field is set.
            if (MyCollectionTree != null && sender is ListBoxItem)
            {
                textBlockGuide.Visibility = Visibility.Visible;
                myCollectionClass.RootItem_Selected(buttonNewDirectory, new Button[] { buttonDeleteDirectory, buttonNewItem, buttonReNewItem, buttonDelItem });
                // Binding ItemsSource to a null source empties the list view while the root item
                // is selected.
                Binding binding = new Binding();
                binding.Source = null;
                ListViewItemPreview.SetBinding(ItemsControl.ItemsSourceProperty, binding);
                contextMenuList.Visibility = Visibility.Collapsed;
                TreeViewItem selectedItem = Dorlania.CYTETEC.Common.Object.Control.SearchSelectItem(MyCollectionTree);
                if (selectedItem != null)
                {
                    // Deselecting the tree item raises MyCollectionTree_SelectedItemChanged with a
                    // null new value, which returns early because listBoxRoot is now selected.
                    selectedItem.IsSelected = false;
                }
            }
        }

        private void listBoxItemRootItem_Drop(object sender, DragEventArgs e)
        {
            // Drop and drag-over handling on the root item is likewise passed on to the helper.
            myCollectionClass.RootItem_Drop(e);
        }

        private void listBoxItemRootItem_DragEnter(object sender, DragEventArgs e)
        {
            myCollectionClass.RootItem_DragEnter(sender, e);
        }

        private void listBoxItemRootItem_DragLeave(object sender, DragEventArgs e)
        {
            myCollectionClass.RootItem_DragLeave();
        }

        private enum dragItemKind
        {
            NONE = 0,
            LIST = 1,
            TREE = 2,
        }
    }
}
