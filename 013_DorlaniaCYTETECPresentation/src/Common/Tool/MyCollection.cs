/*
 * Drives a my-collection screen whose folders and items are elements of one XmlDocument: a
 * TreeView shows the folder elements, an optional ListView shows the "item" children of the
 * selected folder, and a separate root ListBoxItem stands for the top "mycollection" element.
 * Creating, deleting, moving and dropping all edit the XML directly, and UpdateListView then
 * rebinds the list to the selected folder's "item" children. Drag and drop works through fields
 * shared by the handlers: a left-button press records the dragged tree or list item and its start
 * point; a mouse move past the system drag distance starts DoDragDrop with a DragAdorner ghost;
 * QueryContinueDrag moves the ghost; DragEnter and DragLeave tint and restore the target; Drop
 * moves the element. Renaming swaps a TextBlock and a TextBox inside the item template, and
 * IsAddDirectory makes the next selected folder open for renaming after CreateDirectory.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using Dorlania.CYTETEC.Common.Object;
using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Common.DragDrop;
using Dorlania.CYTETEC.Presentation.Common.Xml;
using Control = Dorlania.CYTETEC.Common.Object.Control;

namespace Dorlania.CYTETEC.Presentation.Common.Tool
{
    /// <summary>
    /// マイコレクションの処理クラス
    /// </summary>
    class MyCollection
    {
        /// <summary>
        /// Owner for message boxes and for the input dialog, and the window whose coordinates are
        /// used to place the drag ghost.
        /// </summary>
        private Window ownerWindow = null;                          // 親画面ハンドル
        /// <summary>
        /// List row pressed for a possible drag. Set on mouse-down, cleared when its DoDragDrop
        /// returns, and also cleared by Directory_QueryContinueDrag during a tree drag.
        /// </summary>
        private ListViewItem dragListItem = null;                   // ドラッグする一覧アイテム
        /// <summary>
        /// Tree item pressed for a possible drag. Set on mouse-down, cleared after its DoDragDrop
        /// returns or after a root drop, and also cleared by Item_QueryContinueDrag during a list
        /// drag.
        /// </summary>
        private TreeViewItem dragTreeItem = null;                   // ドラッグするツリーアイテム
        /// <summary>
        /// Only one tree item is tinted at a time; DragEnter restores the previous one before it
        /// tints the next.
        /// </summary>
        private TreeViewItem defTreeItem = null;                    // 最後に背景色を変更したツリーアイテム
        /// <summary>
        /// Background saved on a DragEnter and put back on leave, on drop or when the drag ends.
        /// The tree items and the root text block share this one slot.
        /// </summary>
        private Brush defaultBrush = null;                          // 背景色デフォルト値
        /// <summary>
        /// Press position relative to the pressed item. It is the reference for the drag threshold
        /// and is passed to the ghost as its grab point.
        /// </summary>
        private Point dragStartPos = new Point();                   // ドラッグスタートポジション
        /// <summary>
        /// Non-null only while a drag started by this class is running. The DragEnter handlers need
        /// it, and the mouse-move handlers refuse to start a second drag while it is set.
        /// </summary>
        private DragAdorner dragGhost = null;                       // ドラックで移動する画面用
        private TreeView myCollectionTree = null;                   // マイコレクションのツリー部分
        private ListView myCollectionItemList = null;               // マイコレクションの一覧画面
        /// <summary>
        /// Root entry that stands for the "mycollection" element. Its parent ListBox's
        /// SelectedIndex decides whether list rows can be dragged.
        /// </summary>
        private ListBoxItem listboxItemRoot = null;                 // ルートフォルダー
        /// <summary>
        /// Content of the root entry if that content is a TextBlock. Its background is the drop
        /// highlight for the root, and RootItem_Drop reads that colour back.
        /// </summary>
        private TextBlock textBlockRoot = null;                     // ルートフォルダーのテキストブロック
        /// <summary>
        /// Document that every create, delete and move edits. Its "mycollection" element is the top
        /// folder.
        /// </summary>
        private XmlDocument myCollectionDocument = null;            // マイコレクションのxmlファイル
        /// <summary>
        /// マイコレクションコンストラクタ 
        /// </summary>
        /// <param name="ownerWindow">親画面のウインドウハンドル</param>
        /// <param name="myCollectionTree">左ツリー部分</param>
        /// <param name="rootItem">マイコレクションの一番上位のフォルダー</param>
        /// <param name="myCollectionItemList">右リスト部分</param>
        public MyCollection(Window ownerWindow, XmlDocument myCollectionDocument, TreeView myCollectionTree, ListBoxItem rootItem, ListView myCollectionItemList = null)
        {
            this.ownerWindow = ownerWindow;
            this.myCollectionTree = myCollectionTree;
            this.listboxItemRoot = rootItem;
            if (this.listboxItemRoot != null)
            {
                this.textBlockRoot = this.listboxItemRoot.Content as TextBlock;
            }
            this.myCollectionDocument = myCollectionDocument;
            // The list is optional; when it is null, UpdateListView does nothing.
            if (myCollectionItemList != null)
            {
                this.myCollectionItemList = myCollectionItemList;
            }
            // Starts false, so selecting a folder does not open a rename until CreateDirectory has
            // run.
            this.IsAddDirectory = false;
        }

        #region 左側ツリー関連

        /// <summary>
        /// ディレクトリを作成する
        /// </summary>
        /// <param name="newTitle">追加する要素</param>
        public void CreateDirectory(string newTitle)
        {
            // With no tree item selected, the new folder goes under the "mycollection" element.
            // Otherwise it goes under the selected folder, unless that folder refuses children.
            XmlElement createElement = null;

            // 選んでいるディレクトリのXMLの要素を取得
            TreeViewItem tree = Control.SearchSelectItem(myCollectionTree);
            if (tree == null)
            {
                // The DocumentElement must exist before the "//mycollection" search can run
                // against it.
                XmlElement rootElement = myCollectionDocument.DocumentElement;
                if (rootElement != null)
                {
                    // 新しいフォルダーのXMLを作る
                    createElement = myCollectionDocument.CreateElement("directory");
                    // Every new folder gets the same four attributes: kind "directory", the given
                    // name, readonly "False" so it can later be renamed, moved and deleted, and
                    // isselected "True".
                    createElement.SetAttribute("kind", "directory");        // フォルダー
                    createElement.SetAttribute("name", newTitle);           // 名前
                    createElement.SetAttribute("readonly", "False");        // 名前・アイテムの編集を許可しない
                    createElement.SetAttribute("isselected", "True");       // ウィンドウが開いた時に選択状態にするか              
                    // The flag is set before the element is appended, so a selection change raised
                    // for the new folder finds it set and opens the folder in rename mode.
                    this.IsAddDirectory = true;
                    // "//mycollection" searches the whole document. If no such element exists,
                    // nothing is appended, but the flag stays set.
                    XmlNode node = rootElement.SelectSingleNode("//mycollection");
                    if (node != null)
                    {
                        node.AppendChild(createElement);
                        tree = Control.SearchSelectItem(myCollectionTree);
                        tree = Control.GetVisualParent<TreeViewItem>(tree);
                    }
                }
            }
            else
            {
                XmlElement selectedElement = tree.Header as XmlElement;
                // This is the read-only rule for targets used throughout the class: a folder
                // refuses new children only when readonly is exactly "True" and maindirectory is
                // missing or empty, because GetAttribute returns "" for a missing attribute. A
                // folder with readonly="True" and maindirectory="1" still accepts children.
                if (selectedElement.GetAttribute("readonly") == "True" &&
                    string.IsNullOrEmpty(selectedElement.GetAttribute("maindirectory")))
                {
                    MessageBoxEx.Show(null, "このフォルダーにはアイテムを追加できません。", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.Cancel);
                }
                else
                {
                    // XMLドキュメントを取得
                    XmlDocument document = selectedElement.OwnerDocument;

                    // 新しいフォルダーのXMLを作る
                    createElement = document.CreateElement("directory");
                    createElement.SetAttribute("kind", "directory");        // フォルダー
                    createElement.SetAttribute("name", newTitle);           // 名前
                    createElement.SetAttribute("readonly", "False");        // 名前・アイテムの編集を許可しない
                    createElement.SetAttribute("isselected", "True");       // ウィンドウが開いた時に選択状態にするか
                    this.IsAddDirectory = true;
                    // 要素に子を追加する
                    selectedElement.AppendChild(createElement);

                    // The parent is expanded so the new child can be seen and selected.
                    if (!tree.IsExpanded)
                    {
                        tree.IsExpanded = true;
                    }
                }
            }
        }

        /// <summary>
        /// ディレクトリを削除する
        /// </summary>
        public void DeleteDirectory()
        {
            // SelectedItem is the bound XmlElement data item, not the TreeViewItem container.
            if (myCollectionTree.SelectedItem != null)
            {
                XmlElement element = myCollectionTree.SelectedItem as XmlElement;
                if (element != null)
                {
                    // 本当に削除して良いか確認
                    if (MessageBoxEx.Show(null, "削除を行うとこのフォルダーに登録されているアイテムだけでなく、\nこのフォルダーの下に作成されたフォルダーやアイテムもすべて削除されます。" +
                                          "\n\n削除を行いますがよろしいですか？", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        string readOnly = element.GetAttribute("readonly");
                        // Only an exact "True" blocks deletion. Unlike adding, maindirectory is
                        // not consulted here.
                        if (readOnly == "True")
                        {
                            MessageBoxEx.Show(null, "このフォルダーは削除できません。");
                        }
                        else
                        {
                            // 親の下位要素から削除要素を削除する
                            XmlNode parentNode = element.ParentNode;
                            // RemoveChild takes the whole subtree with it, that is, every nested
                            // folder and item.
                            parentNode.RemoveChild(element);

                            // 削除要素が、ルート要素かチェック
                            if (this.listboxItemRoot != null && parentNode.LocalName == "mycollection")
                            {
                                // ルート要素を選択状態にする
                                this.listboxItemRoot.IsSelected = true;
                            }
                        }
                    }
                }
            }
            else
            {
                MessageBoxEx.Show(null, "削除するフォルダーを選択して下さい。");
            }
        }

        /// <summary>
        /// マイコレクションルートの選択時処理
        /// </summary>
        /// <param name="buttonNewDirectory">フォルダー作成ボタン</param>
        /// <param name="unEnableButtons">使用不可にするボタン</param>
        public void RootItem_Selected(Button buttonNewDirectory, params Button[] unEnableButtons)
        {
            // The root accepts only new folders: the folder button is fully enabled, and each
            // non-null button passed in is disabled and dimmed to half opacity.
            buttonNewDirectory.IsEnabled = true;
            buttonNewDirectory.Opacity = 1.0;
            foreach (Button button in unEnableButtons)
            {
                if (button != null)
                {
                    button.IsEnabled = false;
                    button.Opacity = 0.5;
                }
            }
        }

        /// <summary>
        /// ルートに対するドロップ処理
        /// </summary>
        /// <param name="e">ドラッグイベント</param>
        public void RootItem_Drop(DragEventArgs e)
        {
            XmlElement dragElement = null;
            // Only folder drags land on the root. The DeepSkyBlue check reads back the colour
            // RootItem_DragEnter paints for tree drags; a list drag paints DarkOrange and is
            // refused here with a message.
            if (dragTreeItem != null && typeof(TreeViewItem) == dragTreeItem.GetType() &&
                textBlockRoot.Background == Brushes.DeepSkyBlue)
            {
                dragElement = dragTreeItem.Header as XmlElement;
            }
            else
            {
                MessageBoxEx.Show(null, "このフォルダーには登録または移動できません。");
                this.textBlockRoot.Background = defaultBrush;
                dragTreeItem = null;
                e.Handled = true;
                return;
            }

            // The highlight and the drag source are reset before any further check, so every early
            // return below leaves clean state.
            this.textBlockRoot.Background = defaultBrush;
            this.dragTreeItem = null;
            if (dragElement == null)
            {
                e.Handled = true;
                return;
            }

            // マイコレクションの要素がルートかどうか選択しているかチェック
            XmlElement myCollectionRoot = this.myCollectionDocument.SelectSingleNode("//mycollection") as
                                            XmlElement;
            if (myCollectionRoot == null)
            {
                e.Handled = true;
                return;
            }

            // 移動元フォルダーのアトリビュートが読み取り専用だったらドロップ出来ないようにする。
            string readOnly = dragElement.GetAttribute("readonly");
            // A folder whose readonly is exactly "True" cannot be moved.
            if (readOnly == "True")
            {
                MessageBoxEx.Show(null, "このフォルダーは移動できません。");
                e.Handled = true;
                return;
            }

            // ルートフォルダーの下にドロップ出来るかチェック（読み取り専用ならドロップできない）
            if (myCollectionRoot.GetAttribute("readonly") == "True" &&
                string.IsNullOrEmpty(myCollectionRoot.GetAttribute("maindirectory")))
            {
                MessageBoxEx.Show(null, "このフォルダーには移動できません。");
                e.Handled = true;
                return;
            }

            // 移動元と移動先が同じかどうか、また移動元の下の階層に移動しようとしていないかチェック
            if (!myCollectionRoot.Equals(dragElement) &&
                !Node.CheckChildNode(dragElement, myCollectionRoot))
            {
                // If the target is an "item" element, its parent folder takes the drop instead.
                if (myCollectionRoot.Name == "item")
                {
                    myCollectionRoot = myCollectionRoot.ParentNode as XmlElement;
                    if (myCollectionRoot == null)
                    {
                        return;
                    }
                }

                // 移動先の下位要素に移動元の要素を追加する
                myCollectionRoot.AppendChild(dragElement);
            }

            e.Handled = true;
        }

        /// <summary>
        /// ツリーアイテムの背景色変更用メソッド（ドロップ用）
        /// </summary>
        public void RootItem_DragEnter(object sender, DragEventArgs e)
        {
            // Only drags started by this class with the Move effect are highlighted; outside drags
            // leave the root untouched.
            if (e.Effects == DragDropEffects.Move && dragGhost != null)
            {
                // 移動可能オブジェクトかどうか
                if ((dragListItem != null && typeof(ListViewItem) == dragListItem.GetType()) ||
                    (dragTreeItem != null && typeof(TreeViewItem) == dragTreeItem.GetType()))
                {
                    ListBoxItem item = sender as ListBoxItem;
                    if (item != null)
                    {
                        // The brush saved here is the ListBoxItem's background, but it is the text
                        // block that gets painted, and the saved brush is later put back on that
                        // text block.
                        defaultBrush = item.Background;
                        if (dragListItem != null)
                        {
                            // The colour records the kind of drag: DarkOrange for a list row,
                            // DeepSkyBlue for a folder. RootItem_Drop accepts only the latter.
                            textBlockRoot.Background = Brushes.DarkOrange;
                        }
                        else
                        {
                            textBlockRoot.Background = Brushes.DeepSkyBlue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ツリーアイテムの背景色戻す用（ドロップ用）
        /// </summary>
        public void RootItem_DragLeave()
        {
            textBlockRoot.Background = defaultBrush;
        }

        /// <summary>
        /// 名称変更メニューのクリック時処理
        /// </summary>
        /// <param name="sender">MenuItem</param>
        public void RenameDirectory_Click(object sender)
        {
            // メニューが載っているオブジェクトのTreeViewItem探す
            ContextMenu menuClicked = ItemsControl.ItemsControlFromItemContainer(sender as MenuItem) as ContextMenu;
            if (menuClicked != null)
            {
                StackPanel targetStackPanel = menuClicked.PlacementTarget as StackPanel;
                if (targetStackPanel != null && targetStackPanel.Name == "stackPanelTreeItemPanel")
                {
                    TreeViewItem tree = Control.GetVisualParent<TreeViewItem>(targetStackPanel);
                    
                    if (tree != null)
                    {
                        this.ChangeEditableModeTreeText(tree, true);
                    }
                }
            }
        }

        /// <summary>
        /// マウス移動時のイベント（ドラッグ開始）
        /// </summary>
        public void Directory_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            TreeViewItem tree = sender as TreeViewItem;
            if (tree == null)
            {
                return;
            }

            // A drag starts only while the left button is held, no drag is running, and the moving
            // item is the one recorded on mouse-down.
            if (e.LeftButton == MouseButtonState.Pressed && dragGhost == null
                && dragTreeItem == tree)
            {
                Point currentPos = e.GetPosition(tree);
                // The drag starts once either axis passes its system threshold. With a threshold
                // of 4, a move from (10,10) to (15,11) starts it, because 5 > 4 horizontally.
                if ((Math.Abs(currentPos.X - dragStartPos.X) > SystemParameters.MinimumHorizontalDragDistance) ||
                    (Math.Abs(currentPos.Y - dragStartPos.Y) > SystemParameters.MinimumVerticalDragDistance))
                {
                    // The tree accepts drops only for the length of the drag; it is switched off
                    // again once DoDragDrop returns.
                    myCollectionTree.AllowDrop = true;
                    AdornerLayer layer = AdornerLayer.GetAdornerLayer(myCollectionTree);
                    dragGhost = new DragAdorner(myCollectionTree, tree, 0.5, dragStartPos);
                    layer.Add(dragGhost);

                    // DoDragDrop blocks until the drop completes or is cancelled, so the cleanup
                    // below runs after the Drop handlers in either case.
                    System.Windows.DragDrop.DoDragDrop(tree, tree, DragDropEffects.Move);

                    layer.Remove(dragGhost);
                    dragGhost = null;
                    // Removes any tint left when the drag ended over a folder without a DragLeave.
                    if (defTreeItem != null)
                    {
                        defTreeItem.Background = this.defaultBrush;
                        defTreeItem = null;
                    }
                    this.dragTreeItem = null;
                    myCollectionTree.AllowDrop = false;
                }
            }
        }

        /// <summary>
        /// ドラック時ドラックしている物の移動
        /// </summary>
        public void Directory_QueryContinueDrag()
        {
            // This runs repeatedly during a drag, and only while a ghost exists.
            if (dragGhost != null)
            {
                // 移動可能オブジェクトかどうか。一覧に登録されている場合はこのイベントで動かさない
                if (dragListItem != null)
                {
                    dragListItem = null;
                }

                // ドラックしているマウスの位置を取得取得
                var position = CursorInfo.GetNowPosition(ownerWindow);
                // The cursor position is scaled by the DPI factor before use. For example,
                // (300,200) at a scale of 1.25 becomes (375,250).
                position.X *= InitializePresentation.SystemDpiScale;
                position.Y *= InitializePresentation.SystemDpiScale;

                // 親画面に対してクライアント座標に変換
                Point pointForClient = ownerWindow.PointFromScreen(myCollectionTree.PointToScreen(new Point(0, 0)));

                // マウスのポジション分移動
                dragGhost.LeftOffset = position.X - pointForClient.X;
                // The offsets are measured from the tree's top-left corner in window coordinates.
                // With the tree at (100,50), the example above gives a ghost offset of (275,200).
                dragGhost.TopOffset = position.Y - pointForClient.Y;
            }
        }

        /// <summary>
        /// ツリーフォルダーに入った時のイベント
        /// </summary>
        public void Directory_DragEnter(DragEventArgs e)
        {
            // The same conditions as the root highlight apply: only this class's own Move drags
            // are tinted.
            if (e.Effects == DragDropEffects.Move && dragGhost != null)
            {
                // 移動可能オブジェクトかどうか
                if ((dragListItem != null && typeof(ListViewItem) == dragListItem.GetType()) ||
                    (dragTreeItem != null && typeof(TreeViewItem) == dragTreeItem.GetType()))
                {
                    // The drop folder is the nearest TreeViewItem container above the element
                    // actually under the mouse.
                    TreeViewItem item = Control.GetNearestContainer(e.OriginalSource as UIElement);
                    if (item != null)
                    {
                        // The previous folder gets its brush back before the new one is tinted, so
                        // only one folder is highlighted at a time.
                        if (this.defTreeItem != null)
                        {
                            defTreeItem.Background = defaultBrush;
                        }
                        defTreeItem = item;
                        defaultBrush = item.Background;
                        if (dragListItem != null)
                        {
                            item.Background = Brushes.DarkOrange;
                        }
                        else
                        {
                            item.Background = Brushes.DeepSkyBlue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ツリーフォルダーから出た時のイベント
        /// </summary>
        public void Directory_DragLeave()
        {
            // The saved brush is restored and the tinted item is forgotten.
            if (defTreeItem != null)
            {
                defTreeItem.Background = defaultBrush;
                defTreeItem = null;
            }
        }

        /// <summary>
        /// ドロップ処理
        /// </summary>
        /// <param name="e">ドラッグイベント</param>
        public void Directory_Drop(object sender, DragEventArgs e)
        {
            // ドラッグアイテムの種類
            dragItemKind dragKind = dragItemKind.NONE;
            XmlElement dragElement = null;
            TreeViewItem targetTree = sender as TreeViewItem;
            // A list row is checked before a folder. A list row carries its XmlElement in Content,
            // a tree item carries it in Header, and dragKind remembers which of the two was found.
            if (dragListItem != null && typeof(ListViewItem) == dragListItem.GetType())
            {
                dragElement = dragListItem.Content as XmlElement;
                dragKind = dragItemKind.LIST;
            }
            else if (dragTreeItem != null && typeof(TreeViewItem) == dragTreeItem.GetType())
            {
                dragElement = dragTreeItem.Header as XmlElement;
                dragKind = dragItemKind.TREE;
            }

            // ドラッグアイテムがNULLだった場合
            if (dragElement == null || targetTree == null)
            {
                e.Handled = true;
                return;
            }

            // 移動先フォルダーがNULLだった場合
            XmlElement targetElement = targetTree.Header as XmlElement;
            if (targetElement == null)
            {
                e.Handled = true;
                return;
            }

            // A list row dropped on a folder is moved into that folder; no read-only checks are
            // made on this path.
            if (dragKind == dragItemKind.LIST)
            {
                // 以前（移動前）にクリックした箇所を保存しておく
                TreeViewItem nowTreeItem = sender as TreeViewItem;
                if (nowTreeItem == null)
                {
                    return;
                }
                // The folder's expansion state is captured before the XML change and written back
                // after the list is refreshed.
                bool IsExpanded = nowTreeItem.IsExpanded;

                // 一覧からツリー部分に移動
                targetElement.AppendChild(dragElement);

                // 右一覧を更新
                UpdateListView();

                // 移動先を開いた状態にして保存する
                if (nowTreeItem != null)
                {
                    nowTreeItem.IsExpanded = IsExpanded;
                }
            }
            else if (dragKind == dragItemKind.TREE)
            {
                // 移動元フォルダーのアトリビュートが読み取り専用だったらドロップ出来ないようにする。
                string readOnly = dragElement.GetAttribute("readonly");
                // Folder moves follow the same three rules as RootItem_Drop: the source must not
                // be read-only, the target must accept children, and a folder cannot go into
                // itself or where Node.CheckChildNode objects.
                if (readOnly == "True")
                {
                    MessageBoxEx.Show(null, "このフォルダーは移動できません。");
                    e.Handled = true;
                    return;
                }

                // 移動先フォルダーのアトリビュートが読み取り専用だったらドロップ出来ないようにする。
                if (targetElement.GetAttribute("readonly") == "True" &&
                    string.IsNullOrEmpty(targetElement.GetAttribute("maindirectory")))
                {
                    MessageBoxEx.Show(null, "このフォルダーには移動できません。");
                    e.Handled = true;
                    return;
                }

                // 移動元と移動先が同じかどうか、また移動元の下の階層に移動しようとしていないかチェック
                if (!targetElement.Equals(dragElement) &&
                    !Node.CheckChildNode(dragElement, targetElement))
                {
                    // Dropping on an "item" element moves the folder into that item's parent
                    // folder.
                    if (targetElement.Name == "item")
                    {
                        targetElement = targetElement.ParentNode as XmlElement;
                        if (targetElement == null)
                        {
                            return;
                        }
                    }

                    // 移動先の下位要素に移動元の要素を追加する
                    targetElement.AppendChild(dragElement);

                    // 右一覧を更新
                    UpdateListView();

                    // 移動元を再度クリックして右一覧も更新する
                    targetTree.IsExpanded = true;
                    this.dragTreeItem.IsSelected = true;
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// ツリーVeiwをドラッグ用にする
        /// </summary>
        /// <param name="sender">マウスダウンした場所</param>
        public void Directory_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem item = sender as TreeViewItem;
            if (item != null)
            {
                // Every left press on a folder records it as a possible drag source, together with
                // the press point relative to it. A real drag starts only in
                // Directory_PreviewMouseMove.
                dragTreeItem = item;
                dragStartPos = e.GetPosition(dragTreeItem);
                FrameworkElement targetElement = e.MouseDevice.DirectlyOver as FrameworkElement;
                if (targetElement != null)
                {
                    TreeViewItem targetItem = Control.GetVisualParent<TreeViewItem>(targetElement);
                    if (targetItem != null)
                    {
                        TreeViewItem selectItem = Control.SearchSelectItem(myCollectionTree);
                        // Clicking a different folder than the one being edited ends that folder's
                        // rename mode.
                        if (selectItem != null && targetItem != selectItem)
                        {
                            // 選択状態を解除する
                            ChangeEditableModeTreeText(selectItem, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// リネームの実行
        /// </summary>
        /// <param name="sender">ダブルクリックした場所</param>
        /// <param name="e">ダブルクリックのイベント</param>
        public void Directory_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem item = sender as TreeViewItem;
            if (item != null)
            {
                // A double-click renames only a folder that is already selected.
                if (!item.IsSelected)
                {
                    return;
                }

                XmlElement dirElement = item.Header as XmlElement;
                if (dirElement != null)
                {
                    string readOnlyStr = dirElement.GetAttribute("readonly");
                    // Elements without a readonly attribute are never renamed this way.
                    if (string.IsNullOrEmpty(readOnlyStr))
                    {
                        return;
                    }

                    if (readOnlyStr != "True")
                    {
                        // 展開ボタンの場合はリネームしない
                        DependencyObject dependencyObject = e.MouseDevice.DirectlyOver as DependencyObject;
                        System.Windows.Controls.Primitives.ToggleButton toggleButton = Control.GetVisualParent<System.Windows.Controls.Primitives.ToggleButton>(dependencyObject);
                        if (toggleButton != null && !string.IsNullOrEmpty(toggleButton.Name) && toggleButton.Name == "Expander")
                        {
                            return;
                        }

                        // The event is marked handled only when the template parts were found and
                        // edit mode really began.
                        if (this.ChangeEditableModeTreeText(item, true))
                        {
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// キーが押された時のイベント
        /// </summary>
        /// <param name="e">キーイベント</param>
        public void Directory_PreviewKeyDown(KeyEventArgs e)
        {
            // F2キーが押されていた場合はリネーム可能にする
            if (e.Key == Key.F2)
            {
                // F2 acts on the TreeViewItem that has keyboard focus.
                TreeViewItem selectItem = e.KeyboardDevice.FocusedElement as TreeViewItem;
                if (selectItem != null && this.ChangeEditableModeTreeText(selectItem, true))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// マウスの右ボタンがクリックされた時の挙動
        /// </summary>
        /// <param name="sender">右クリックした場所</param>
        public void Directory_PreviewMouseRightButtonDown(object sender)
        {
            TreeViewItem treeViewItem = sender as TreeViewItem;
            if (treeViewItem == null)
            {
                return;
            }

            // Selecting on right-press makes the context-menu commands, which read SelectedItem,
            // act on the folder that was clicked.
            treeViewItem.IsSelected = true;
        }

        /// <summary>
        /// フォルダーが選択された時のイベント
        /// </summary>
        /// <param name="enableButtons">使用可能にするボタン</param>
        public void Directory_SelectedItemChanged(params Button[] enableButtons)
        {
            TreeViewItem tree = Control.SearchSelectItem(this.myCollectionTree);
            if (tree == null)
            {
                return;
            }

            // After CreateDirectory, the newly selected folder goes straight into rename mode.
            if (tree != null && IsAddDirectory)
            {
                // The container of a newly added folder may not have its template built yet. In
                // that case the rename waits for its Loaded event.
                if (!tree.IsLoaded)
                {
                    tree.Loaded += currentContainer_Loaded;
                }
                else
                {
                    this.ChangeEditableModeTreeText(tree, true);
                    this.IsAddDirectory = false;
                }
            }

            // 右画面一覧があった場合は一番上を選択状態にする（SelectedItemChangedのイベントは発生しない）
            if (myCollectionItemList != null)
            {
                // Moves the list selection to its first row whenever a folder is selected.
                myCollectionItemList.SelectedIndex = 0;
            }
            foreach (Button button in enableButtons)
            {
                button.IsEnabled = true;
                button.Opacity = 1.0;
            }
        }

        /// <summary>
        /// フォルダーのロードのイベント
        /// </summary>
        private void currentContainer_Loaded(object sender, EventArgs e)
        {
            TreeViewItem tree = sender as TreeViewItem;
            if (tree != null)
            {
                this.ChangeEditableModeTreeText(tree, true);
                // The handler detaches itself so it renames only once per created folder.
                tree.Loaded -= currentContainer_Loaded;
            }
        }

        #endregion

        #region 右画面関連

        /// <summary>
        /// アイテムをドラッグ可能にする
        /// </summary>
        /// <param name="sender">柱部分</param>
        /// <param name="e">整合用</param>
        public void Item_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var item = Control.GetVisualParent<Border>(sender as DependencyObject);
            ListViewItem listItem = sender as ListViewItem;
            if (listItem != null)
            {
                // Only a press on a ListViewItem records a drag source and its start point.
                dragListItem = listItem;
                dragStartPos = e.GetPosition(dragListItem);
            }
        }

        /// <summary>
        /// ドラッグ時ドラッグしているアイテムの移動
        /// </summary>
        public void Item_QueryContinueDrag()
        {
            // This mirrors Directory_QueryContinueDrag for list drags: it clears the tree source
            // and positions the ghost relative to the list's top-left corner.
            if (dragGhost != null)
            {
                // 移動可能オブジェクトかどうか。ツリーに登録されている場合はこのイベントで動かさない
                if (dragTreeItem != null)
                {
                    dragTreeItem = null;
                }

                // ドラックしているマウスの位置を取得取得
                var position = CursorInfo.GetNowPosition(ownerWindow);
                // The same DPI scaling as in the tree version is applied to the cursor position.
                position.X *= InitializePresentation.SystemDpiScale;
                position.Y *= InitializePresentation.SystemDpiScale;

                // 親画面に対してクライアント座標に変換
                Point pointForClient = ownerWindow.PointFromScreen(myCollectionItemList.PointToScreen(new Point(0, 0)));

                // マウスのポジション分移動
                dragGhost.LeftOffset = position.X - pointForClient.X;
                dragGhost.TopOffset = position.Y - pointForClient.Y;
            }
        }

        /// <summary>
        /// ドラッグを可能にするメソッド
        /// </summary>
        /// <param name="sender"></param>
        public void Item_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // The parent ListBox of the root entry is used to see whether the root is selected.
            ListBox parent = this.listboxItemRoot.Parent as ListBox;

            // 見出しを選択状態か
            if (parent != null && myCollectionItemList != null)
            {
                // 見出し以外を選択状態か
                if (parent.SelectedIndex != -1)
                {
                    return;
                }

                // リストの上にカーソルが載った場合のみドラッグ可能にする
                ListViewItem item = sender as ListViewItem;
                // As with folders, a drag needs a held left button, no running drag, and the same
                // row that was pressed.
                if (e.LeftButton == MouseButtonState.Pressed && dragGhost == null && dragListItem == item)
                {
                    Point currentPos = e.GetPosition(item);
                    if ((Math.Abs(currentPos.X - dragStartPos.X) > SystemParameters.MinimumHorizontalDragDistance) ||
                        (Math.Abs(currentPos.Y - dragStartPos.Y) > SystemParameters.MinimumVerticalDragDistance))
                    {
                        // The tree is the drop target, while the ghost lives on the list's adorner
                        // layer.
                        myCollectionTree.AllowDrop = true;
                        AdornerLayer layer = AdornerLayer.GetAdornerLayer(myCollectionItemList);
                        dragGhost = new DragAdorner(myCollectionItemList, item, 0.5, dragStartPos);
                        layer.Add(dragGhost);

                        System.Windows.DragDrop.DoDragDrop(item, item, DragDropEffects.Move);

                        layer.Remove(dragGhost);
                        dragGhost = null;
                        if (this.defTreeItem != null)
                        {
                            defTreeItem.Background = defaultBrush;
                            defTreeItem = null;
                        }
                        // The list source and the tree's AllowDrop are reset once the drag ends,
                        // whether it was dropped or cancelled.
                        this.dragListItem = null;
                        myCollectionTree.AllowDrop = false;
                    }
                }
            }
        }

        /// <summary>
        /// リネームのエンター押下時処理
        /// </summary>
        /// <param name="sender">TextBox</param>
        /// <param name="e">整合用</param>
        public void textEdit_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return confirms a rename; other keys reach the TextBox normally.
            if (e.Key == Key.Return)
            {
                TextBox obj = sender as TextBox;
                if (obj != null)
                {
                    // TextBoxのTextが空だった場合は以前の値を入れて、編集モードから戻る
                    if (string.IsNullOrEmpty(obj.Text))
                    {
                        // An empty name falls back to the text stored in Tag when edit mode began.
                        obj.Text = obj.Tag.ToString();
                    }

                    // Edit mode is left on the tree's selected item, not necessarily the item that
                    // owns this TextBox.
                    TreeViewItem item = Control.SearchSelectItem(myCollectionTree);
                    if (this.ChangeEditableModeTreeText(item, false))
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// リネームの焦点が外れた時の挙動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void textEdit_LostFocus(object sender, RoutedEventArgs e)
        {
            // Losing focus ends a rename the same way as pressing Return, including the empty-name
            // fallback.
            if (sender is TextBox)
            {
                TextBox obj = sender as TextBox;
                // TextBoxのTextが空だった場合は以前の値を入れて、編集モードから戻る
                if (string.IsNullOrEmpty(obj.Text))
                {
                    obj.Text = obj.Tag.ToString();
                }
                TreeViewItem item = Control.SearchSelectItem(myCollectionTree);
                if (this.ChangeEditableModeTreeText(item, false))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 新規アイテム作成処理
        /// </summary>
        /// <param name="bookSettingData">台帳の設定情報</param>
        /// <param name="leftPageNo">左ページ画像番号</param>
        public void NewItem(BookSettingData bookSettingData, int leftPageNo)
        {
            // A folder must be selected, and it must accept children under the same
            // readonly/maindirectory rule as CreateDirectory.
            XmlElement element = myCollectionTree.SelectedItem as XmlElement;
            if (element != null)
            {
                string readOnly = element.GetAttribute("readonly");
                if (readOnly == "True" && string.IsNullOrEmpty(element.GetAttribute("maindirectory")))
                {
                    MessageBoxEx.Show(ownerWindow, "このフォルダーにはアイテムを作成できません。");
                    return;
                }

                // 選んでいるツリーアイテムを取得
                TreeViewItem tree = Control.SearchSelectItem(myCollectionTree);
                if (tree != null)
                {
                    // マイコレクションアイテム情報ウィンドウ表示（モーダル）
                    MyCollectionInputWindow myCollectionInputWindow = new MyCollectionInputWindow(bookSettingData, leftPageNo, tree);
                    myCollectionInputWindow.Owner = ownerWindow;
                    myCollectionInputWindow.ShowDialog();

                    // 右一覧を更新
                    if (!tree.IsSelected)
                    {
                        tree.IsSelected = true;
                    }
                    UpdateListView();
                }
            }
        }

        /// <summary>
        /// アイテム削除処理
        /// </summary>
        /// <param name="nowSelectedBookId">現在表示している台帳ID</param>
        /// <param name="leftPageNo">左ページの画像番号</param>
        /// <param name="rightPageNo">右ページの画像番号</param>
        public void DeleteItem(string nowSelectedBookId, int leftPageNo, int rightPageNo)
        {
            // An item must be selected in the list. The confirmation comes before the removal.
            if (myCollectionItemList.SelectedItem != null)
            {
                if (MessageBoxEx.Show(ownerWindow, "選択しているアイテムを削除しますがよろしいですか？", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                {
                    // Whether a tree folder is selected decides how the list is rebuilt: from that
                    // folder's items, or from the items linked to the open pages.
                    TreeViewItem tree = Control.SearchSelectItem(myCollectionTree);

                    // XMLを削除する
                    XmlElement selectItemElement = myCollectionItemList.SelectedItem as XmlElement;
                    // Removing the item from its parent deletes it from the shared document.
                    selectItemElement.ParentNode.RemoveChild(selectItemElement);

                    // フォルダーを選択している場合はフォルダーの一覧を更新する
                    if (tree != null)
                    {
                        // 右一覧を更新
                        tree.IsSelected = true;
                        UpdateListView();
                    }
                    else
                    {
                        this.setSelectedPageData(nowSelectedBookId, leftPageNo, rightPageNo);
                    }
                }
            }
            else
            {
                MessageBoxEx.Show(ownerWindow, "削除するアイテムを選択して下さい。");
            }
        }

        /// <summary>
        /// 開いているページに登録されているマイコレクションを右一覧へ反映させる
        /// </summary>
        /// <param name="nowSelectedBookId">現在表示している台帳ID</param>
        /// <param name="leftPageNo">左ページの画像番号</param>
        /// <param name="rightPageNo">右ページの画像番号</param>
        private void setSelectedPageData(string nowSelectedBookId, int leftPageNo, int rightPageNo)
        {
            // Nothing changes when no book is open or no document is loaded.
            if (!string.IsNullOrEmpty(nowSelectedBookId) && myCollectionDocument != null)
            {
                // 紐づけされているマイコレクションがあるかどうか取得
                string xPath = "//item" +
                                "[./relatedpage/@bookid='" + nowSelectedBookId + "']" +
                                "[./relatedpage/@pageno='" + leftPageNo + "' or " +
                                "./relatedpage/@pageno='" + rightPageNo + "']";
                XmlNodeList myCollections = myCollectionDocument.DocumentElement.SelectNodes(xPath);
                if (myCollections != null)
                {
                    Binding bind = new Binding();
                    bind.Source = myCollections;
                    // The list is rebound to the matched nodes, and Items.Refresh redraws the
                    // rows.
                    myCollectionItemList.SetBinding(ItemsControl.ItemsSourceProperty, bind);
                    myCollectionItemList.Items.Refresh();
                }
            }
        }
        #endregion

        #region 共通関数

        /// <summary>
        /// TreeViewのTextの状態を変更する
        /// </summary>
        /// <param name="treeViewItemSelectedItem">現在選択しているItem</param>
        /// <param name="mode">true:リネーム　false:リネーム以外</param>
        public bool ChangeEditableModeTreeText(TreeViewItem treeViewItemSelectedItem, bool mode)
        {
            // Both modes look up the template parts "textBlockReadOnly" and "textBlockEdit"
            // through the item's ContentPresenter. The result is true only when both are found,
            // and false leaves the item untouched.
            bool rtn = false;
            if (mode)
            {
                ContentPresenter presenter = Control.GetVisualChild<ContentPresenter>(treeViewItemSelectedItem);
                TextBlock textBlock = null;
                TextBox textBox = null;
                if (presenter != null)
                {
                    DataTemplate dataTemplate = presenter.ContentTemplate;
                    if (dataTemplate != null)
                    {
                        textBlock = dataTemplate.FindName("textBlockReadOnly", presenter) as TextBlock;
                        textBox = dataTemplate.FindName("textBlockEdit", presenter) as TextBox;
                    }
                }

                if (textBlock != null && textBox != null)
                {
                    // The item is selected first, so that later lookups of the selected item, such
                    // as those in the text-edit handlers, find this one.
                    treeViewItemSelectedItem.IsSelected = true;

                    // 以前のテキストを保存しておく
                    textBox.Tag = textBox.Text;

                    // 読み取り専用テキストブロックを非表示
                    textBlock.Visibility = Visibility.Collapsed;

                    // 編集用テキストブロックを表示
                    textBox.Visibility = Visibility.Visible;

                    // TextBoxを編集モードに入る
                    textBox.Focus();

                    // テキストを全選択
                    textBox.SelectAll();

                    // Clearing the flag here means a folder created by CreateDirectory is opened
                    // for renaming only once.
                    this.IsAddDirectory = false;
                    rtn = true;

                }
            }
            else
            {
                ContentPresenter presenter = Control.GetVisualChild<ContentPresenter>(treeViewItemSelectedItem);
                TextBlock textBlock = null;
                TextBox textBox = null;

                if (presenter != null)
                {
                    DataTemplate dataTemplate = presenter.ContentTemplate;
                    if (dataTemplate != null)
                    {
                        textBlock = dataTemplate.FindName("textBlockReadOnly", presenter) as TextBlock;
                        textBox = dataTemplate.FindName("textBlockEdit", presenter) as TextBox;
                    }
                }

                // Leaving edit mode only swaps visibility back; the text itself is not copied
                // anywhere in this method.
                if (textBlock != null && textBox != null)
                {
                    // 編集用テキストブロックを非表示
                    textBox.Visibility = Visibility.Collapsed;

                    // 読み取り専用テキストブロックを表示
                    textBlock.Visibility = Visibility.Visible;

                    // The flag is cleared on leaving as well, so no pending rename remains.
                    this.IsAddDirectory = false;
                    rtn = true;
                }
            }
            return rtn;
        }

        /// <summary>
        /// 右の一覧を更新するメソッド
        /// </summary>
        public void UpdateListView()
        {
            if (myCollectionItemList != null)
            {
                // The list follows the tree's selected data element; with nothing selected it
                // keeps its current contents.
                XmlElement element = myCollectionTree.SelectedItem as XmlElement;
                if (element != null)
                {
                    // The relative path "item" takes only direct "item" children, so nested
                    // folders and their items are not listed.
                    XmlNodeList nodes = element.SelectNodes("item");

                    // 右のリストビューを更新
                    Binding bind = new Binding();
                    bind.Source = nodes;
                    // A new Binding is set on each call, so the list always shows a fresh node
                    // list for the current folder.
                    myCollectionItemList.SetBinding(ItemsControl.ItemsSourceProperty, bind);
                    myCollectionItemList.Items.Refresh();
                }
            }
        }
        #endregion

        /// <summary>
        /// ドラッグ・ドロップの種類
        /// </summary>
        private enum dragItemKind
        {
            /// <summary>
            /// NONE remains when neither drag field is set, and Directory_Drop then returns without
            /// changes.
            /// </summary>
            NONE,
            LIST,
            TREE
        }

        /// <summary>
        /// フォルダーを追加したかどうか
        /// </summary>
        public bool IsAddDirectory { get; set; }
    }
}
