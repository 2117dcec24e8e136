/*
 * Shows a book's table of contents as a tree bound to XML and keeps its selection in step with the
 * pages on screen. Setting DataPath loads the print index file from the book folder and makes the
 * first child of its root element the data context of gridMain. Clicking an item raises
 * ItemSelected with the clicked TreeViewItem, and UCPage.indexWindow_ItemSelected expects exactly
 * that sender. SelectTreeItem works the other way: it takes the left and right page numbers and
 * writes selection and expansion attributes into the same XmlNode, so it does nothing until
 * DataPath has loaded a file.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using System.IO;
using Dorlania.CYTETEC.Common.Xml;
using Dorlania.CYTETEC.Common.Object;
using Attribute = Dorlania.CYTETEC.Common.Xml.Attribute;
using ObjectUtility = Dorlania.CYTETEC.Common.Object.Control;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCIndex.xaml の相互作用ロジック
    /// </summary>
    public partial class UCIndex : UserControl
    {
        /// <summary>
        /// This is a public delegate field, not an event, and it is invoked without a null check,
        /// so a handler must be assigned before any item is clicked.
        /// </summary>
        public EventHandler ItemSelected;
        /// <summary>
        /// Setting DataPath to an empty string here only stores it; the data context is left
        /// untouched.
        /// </summary>
        public UCIndex()
        {
            //コンポーネント初期化
            InitializeComponent();

            //初期のデータを初期化する
            this.DataPath = "";
        }
        /// <summary>
        /// プレビューマウス左クリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TreeViewItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // DirectlyOver is the innermost element under the mouse, which is usually a part of
            // the item template rather than the TreeViewItem itself. That is why the item is
            // looked up from it.
            FrameworkElement senderElement = e.MouseDevice.DirectlyOver as FrameworkElement;
            if (senderElement != null)
            {
                TreeViewItem item = ObjectUtility.GetVisualParent<TreeViewItem>(senderElement);
                if (item != null)
                {
                    //フォルダアイコンクリックしちゃっていたら表示を反転する
                    if (senderElement.Name == "UncheckedVisual" || senderElement.Name == "CheckedVisual")
                    {
                        if (item != null)
                        {
                            item.IsExpanded = !item.IsExpanded;
                        }
                        // Marking the event handled and returning means a click on the folder icon
                        // only toggles expansion and never raises ItemSelected.
                        e.Handled = true;
                        return;
                    }

                    //フォルダ以外で項目クリックを押したらページ表示処理をする
                    //ただし、現在のページの場合は処理を行わない
                    if (!item.Header.Equals(this.treeViewIndex.SelectedItem))
                    {
                        // Header is the bound XmlElement, which is compared with the tree's
                        // SelectedItem, so clicking the entry that is already selected does
                        // nothing. Handlers run before IsSelected changes.
                        this.ItemSelected(item, e);
                        item.IsSelected = true;
                    }
                }
            }
            // Handled is set on every path, even when nothing usable is under the mouse. Together
            // with the button-down handler, this means the tree never applies its own click
            // selection.
            e.Handled = true;
        }

        /// <summary>
        /// 表示中のページに対応する目次項目を選択状態にする
        /// </summary>
        /// <param name="sender">左右のページ番号</param>
        /// <param name="e"></param>
        public void SelectTreeItem(object sender, EventArgs e)
        {
            // A value of 0 means there is no page on that side of the spread.
            int leftPageNo = 0;
            int rightPageNo = 0;
            // The sender must be an int[] of at least two entries, ordered left then right. A null
            // sender, another type or a shorter array falls into the catch, and the method returns
            // with nothing changed.
            try
            {
                leftPageNo = ((int[])sender)[0];//左
                rightPageNo = ((int[])sender)[1];//右
            }
            catch
            {
                return;
            }

            //ページ名を検索する
            string xpath;
            XmlElement xmleleSelectPage = null;

            //リスト情報がない場合何もしない
            if (!(this.gridMain.DataContext is XmlNode listXmlNode))
            {
                return;
            }

            //文書情報がない場合処理しない
            var orderDoc = listXmlNode.OwnerDocument;
            if (orderDoc == null)
            {
                return;
            }

            //左ページがあったらその番号を検索する。
            if (leftPageNo != 0)
            {
                // Example: left 4 and right 5 give //page[@pageno="4"]. If there is no page 4
                // node, page 5 is searched next.
                xpath = "//page[@" + ConstMembers.XmlAttributeName.PageNo + "=\"" + leftPageNo.ToString() + "\"]";
                //ファイルフォルダの中のページ名を1つずつ検索し、一致したらその項目までファイルリストを開く
                xmleleSelectPage = orderDoc.DocumentElement.SelectSingleNode(xpath) as XmlElement;
                if (xmleleSelectPage == null && rightPageNo != 0)
                {
                    xpath = "//page[@" + ConstMembers.XmlAttributeName.PageNo + "=\"" + rightPageNo.ToString() + "\"]";
                    //ファイルフォルダの中のページ名を1つずつ検索し、一致したらその項目までファイルリストを開く
                    xmleleSelectPage = orderDoc.DocumentElement.SelectSingleNode(xpath) as XmlElement;
                }
            }
            else if (rightPageNo != 0)
            {
                // This branch is reached only when the left page is 0, as on a single right-hand
                // page.
                xpath = "//page[@" + ConstMembers.XmlAttributeName.PageNo + "=\"" + rightPageNo.ToString() + "\"]";
                //ファイルフォルダの中のページ名を1つずつ検索し、一致したらその項目までファイルリストを開く
                xmleleSelectPage = orderDoc.DocumentElement.SelectSingleNode(xpath) as XmlElement;
            }

            //一致したら
            if (xmleleSelectPage != null)
            {
                //Treeのクリック表示用にフラグを立てる
                xmleleSelectPage.SetAttribute(ConstMembers.XmlAttributeName.IsSelected, bool.TrueString);
                //自身と親ノードをすべて開く
                while (xmleleSelectPage != null)
                {
                    // The walk sets isexpand on the page and on every ancestor element. It stops
                    // at the XmlDocument, which is not an XmlElement.
                    xmleleSelectPage.SetAttribute(ConstMembers.XmlAttributeName.IsExpand, bool.TrueString);
                    xmleleSelectPage = xmleleSelectPage.ParentNode as XmlElement;
                }
            }
            else
            {
                //選択中のTreeViewを解除する
                xpath = "//page[@" + ConstMembers.XmlAttributeName.IsSelected + "=\"" + bool.TrueString + "\"]";
                // When no page matches, only the first page node still marked True is found, and
                // it is set back to False.
                xmleleSelectPage = orderDoc.DocumentElement.SelectSingleNode(xpath) as XmlElement;
                if (xmleleSelectPage != null)
                {
                    xmleleSelectPage.SetAttribute(ConstMembers.XmlAttributeName.IsSelected, bool.FalseString);
                }
            }
            return;
        }


        private void TreeViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// 電子書籍格納パス
        /// </summary>
        private string dataPath;
        public string DataPath
        {
            get
            {
                return this.dataPath;
            }
            set
            {
                //パス
                this.dataPath = value;
                //ファイルリストを取得し、表示する
                if (!string.IsNullOrEmpty(value))
                {
                    //印刷用目次データがあったら目次表示用データをそれからさせる
                    string path = Path.Combine(value, ConstMembers.SystemDefaultValueList.IndexPrintFileName);
                    // Only the print index file is read. An empty value skips this whole block, so
                    // the previous data context stays in place.
                    if (File.Exists(path))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.Load(path);
                        if (xmlDoc != null)
                        {
                            // The tree binds to the first child of the root element, not to the
                            // root itself. Its child nodes are passed to AddAttributeData with
                            // isselected set to False.
                            XmlNode listXmlNode = xmlDoc.DocumentElement.FirstChild;
                            if (listXmlNode != null)
                            {
                                //表示確認用の値を渡す
                                Attribute.AddAttributeData(listXmlNode.ChildNodes, ConstMembers.XmlAttributeName.IsSelected, bool.FalseString);
                                this.gridMain.DataContext = listXmlNode;
                                // The early return skips the reset below. A missing file or a root
                                // with no child sets the data context to null instead.
                                return;
                            }
                        }
                    }
                    //無いときは初期化
                    this.gridMain.DataContext = null;
                }
            }
        }
        /// <summary>
        /// 選択しているID番号(左)
        /// </summary>
        public int SelectedPageNo { get; private set; }
    }
}
