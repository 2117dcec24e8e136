/*
 * Three WPF code-behind classes: a window listing an XML document as a tree, a left-hand side menu
 * panel, and a window that shows a page image in an image-copy control. The index window passes
 * its XML to a data provider resource and raises ItemSelected only from its mouse-up handler, with
 * the key-down and mouse-down handlers marking those events handled. The menu panel keeps an
 * IsExPand flag that ChangeSideBar swaps on each call, and it uses OwnerWindow together with the
 * right-hand panel to keep both in step. The image window stores a file path in its constructor
 * and uses it once the window is loaded.
 */
namespace Dorlania.CYTETEC.Presentation
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using System.Xml;

    /// <summary>
    /// IndexWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class IndexWindow : Window
    {
        /// <summary>
        /// 項目選択イベント
        /// </summary>
        public EventHandler ItemSelected;

        /// <summary>
        /// インデックスウィンドウを初期化します。
        /// </summary>
        /// <param name="indexXmlDoc">表示データ(XMLドキュメント)</param>
        public IndexWindow(XmlDocument indexXmlDoc)
        {
            InitializeComponent();
            // InitializeComponent must run first, because only then do the Resources hold
            // "indexdata". The cast throws if that resource is missing or is not an
            // XmlDataProvider.
            XmlDataProvider dataProvider = (XmlDataProvider)this.Resources["indexdata"];
            // Setting Document on the provider makes anything bound to it show the given XML.
            dataProvider.Document = indexXmlDoc;
        }

        /// <summary>
        /// Windowの初期化時、親ウィンドウの中央に位置するように移動します。
        /// </summary>
        /// <param name="sender">発生させたオブジェクト</param>
        /// <param name="e">イベントの発生状況</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //親ウィンドウのLeft位置を設定。最大化状態のときはLeftMarginから10を引いた位置にする。
            double OwnerLeft = Owner.WindowState == WindowState.Maximized ?
                InitializePresentation.LeftMargin - 10 : Owner.Left;

            // If Left is past half of the owner's left plus its width, the window is moved so its
            // right edge lines up with the owner's right edge. For example, with OwnerLeft 100,
            // owner width 1000 and window width 300, the limit is 550, so a Left of 600 becomes
            // 100 + 1000 - 300 = 800. A Left of 550 or less is kept.
            if (Left > (OwnerLeft + Owner.ActualWidth) / 2)
            {
                Left = OwnerLeft + Owner.ActualWidth - this.ActualWidth;
            }
        }

        /// <summary>
        /// 閉じるボタン押下時のイベントを実行します。
        /// </summary>
        /// <param name="sender">発生させたオブジェクト</param>
        /// <param name="e">イベントの発生状況</param>
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            //親ウィンドウがnullでない場合、親ウィンドウをアクティブにする。
            if (null != Owner)
            {
                // The owner is activated before this window closes, so focus goes back to it.
                Owner.Activate();
            }
            this.Close();
        }

        /// <summary>
        /// TreeViewアイテムのキー入力イベントをキャンセルします。
        /// </summary>
        /// <param name="sender">発生させたオブジェクト</param>
        /// <param name="e">イベントの発生状況</param>
        private void treeViewItem_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Handling every key press stops the tree view's own keyboard selection and expansion
            // for the items this is attached to.
            e.Handled = true;
        }

        /// <summary>
        /// マウスが左クリックアップされた時のイベントを実行します。
        /// </summary>
        /// <remarks>便宜上PreviewMouseLeftButtonUpのイベントとして処理しています。
        /// （１）選択した場合TargetPageNo（目次見出しのページ番号）をイベントとして渡します。
        /// （２）展開ボタンのみ押下した場合は展開します。</remarks>
        /// <param name="sender">発生させたオブジェクト</param>
        /// <param name="e">イベントの発生状況</param>
        private void treeViewItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // DirectlyOver is the innermost element under the mouse. It may be part of an item's
            // template, so the code searches up from it for the TreeViewItem that contains it.
            FrameworkElement element = e.MouseDevice.DirectlyOver as FrameworkElement;
            if (null != element)
            {
                //操作された部分がTreeViewItemかチェック
                TreeViewItem item = Dorlania.CYTETEC.Common.Object.Control.GetVisualParent<TreeViewItem>(element);
                if (null != item)
                {
                    // These names must match the element names in the item template. Otherwise a
                    // click on the expander is treated as a selection.
                    if(element.Name == "ExpandBoader" || element.Name == "ExpandButton")
                    {
                        //展開ボタンを押下した場合は展開状態のフラグを反対にします。
                        if(null != item)
                        {
                            // Expansion is toggled here because the mouse-down on the item is
                            // marked handled, so the usual click does not expand it.
                            item.IsExpanded = !item.IsExpanded;
                        }
                        e.Handled = true;
                        return;
                    }
                    else
                    {
                        // Clicking the item that is already selected raises nothing. This avoids a
                        // second ItemSelected for the same entry.
                        if (!item.Header.Equals(this.treeViewIndex.SelectedItem))
                        {
                            //選択かつ、TreeViewItemであればイベントを発生させます。
                            this.ItemSelected(item, e);
                            item.IsSelected = true;
                        }
                    }
                }
            }

            // Handled is set on every path, including clicks that hit no TreeViewItem, so the
            // tree's default click handling does not run.
            e.Handled = true;
        }

        /// <summary>
        /// TreeViewアイテムのマウス左クリックダウン時のイベントをキャンセルします。
        /// </summary>
        /// <param name="sender">発生させたオブジェクト</param>
        /// <param name="e">イベントの発生状況</param>
        private void treeViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Handling the mouse-down leaves the mouse-up handler as the only place where a click
            // selects or expands an item.
            e.Handled = true;
        }

        /// <summary>
        /// ウィンドウの移動処理を実行します。
        /// </summary>
        /// <param name="sender">発生させたオブジェクト</param>
        /// <param name="e">イベントの発生状況</param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove works only while the left button is held down. Calling it from this handler
            // meets that need.
            this.DragMove();
        }
    }


    /// <summary>
    /// UCChangeMenuPanelLeft.xaml の相互作用ロジック
    /// </summary>
    public partial class UCChangeMenuPanelLeft : UCChangeMenuPanel
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UCChangeMenuPanelLeft()
        {
            // The named controls exist only after InitializeComponent, so directionChange has to
            // run after it.
            this.InitializeComponent();
            this.directionChange();
            // The panel starts as expanded, so the first ChangeSideBar call shows the images and
            // tooltip for the opposite state.
            IsExPand = true;
        }

        /// <summary>
        /// メニューパネルの展開フラグを変更
        /// </summary>
        public override void ChangeSideBar()
        {
            // The images and tooltips are set for the state the panel is about to leave. Then the
            // flag is flipped, so each call swaps the two sets of images.
            if (IsExPand)
            {
                this.imageTopleft.Visibility = Visibility.Hidden;
                this.imageTopright.Visibility = Visibility.Visible;
                this.imageBottomleft.Visibility = Visibility.Hidden;
                this.imageBottomright.Visibility = Visibility.Visible;
                this.buttonOpenMenuTop.ToolTip = openToolTip;
                this.buttonOpenMenuBottom.ToolTip = openToolTip;
            }
            else
            {
                this.imageTopright.Visibility = Visibility.Hidden;
                this.imageTopleft.Visibility = Visibility.Visible;
                this.imageBottomright.Visibility = Visibility.Hidden;
                this.imageBottomleft.Visibility = Visibility.Visible;
                this.buttonOpenMenuTop.ToolTip = hiddenToolTip;
                this.buttonOpenMenuBottom.ToolTip = hiddenToolTip;
            }
            IsExPand = !IsExPand;
        }

        /// <summary>
        /// ツールボタンの表示状態を変更
        /// </summary>
        public override void VisibleToolButton(bool isVisible = true)
        {
            if (isVisible)
            {
                this.stackPanelTopTool.Visibility = System.Windows.Visibility.Visible;
                this.stackPanelBottomTool.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // Hidden, unlike Collapsed, keeps the layout space of the tool panels, so the
                // other elements stay where they are.
                this.stackPanelTopTool.Visibility = System.Windows.Visibility.Hidden;
                this.stackPanelBottomTool.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// ツールボタンの有効状態を変更
        /// </summary>
        public override void EnableToolButton(bool isEnabled = true)
        {
            // IsEnabled on a panel also disables the buttons inside it.
            this.stackPanelTopTool.IsEnabled = isEnabled;
            this.stackPanelBottomTool.IsEnabled = isEnabled;
        }

        /// <summary>
        /// 表示サイドバーの移動ボタン押下時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void ButtonMenuMove_Click(object sender, RoutedEventArgs e)
        {
            // If any of the three owner parts is missing, the click does nothing.
            if (null != OwnerWindow && null != OwnerWindow.MenuBorder && null != OwnerWindow.ChangeMenuPanelRight)
            {
                // With the menu on the left, the tool buttons on both panels follow MenuBorder's
                // visibility. Then the open state changes and this panel's images flip.
                if (OwnerWindow.MenuLeftPosition)
                {
                    if (OwnerWindow.MenuBorder.Visibility == System.Windows.Visibility.Visible)
                    {
                        VisibleToolButton(true);
                        OwnerWindow.ChangeMenuPanelRight.VisibleToolButton(true);
                    }
                    else
                    {
                        VisibleToolButton(false);
                        OwnerWindow.ChangeMenuPanelRight.VisibleToolButton(false);
                    }
                    OwnerWindow.ChangeMenuOpenStatus(gridOpenMenu);
                    ChangeSideBar();
                }
                else
                {
                    // With the menu on the right, a visible menu only flips the right panel's
                    // images. Then the menu is moved with ChangeMenuPosition and this panel also
                    // flips.
                    if (OwnerWindow.MenuBorder.Visibility == System.Windows.Visibility.Visible)
                    {
                        OwnerWindow.ChangeMenuPanelRight.ChangeSideBar();
                    }
                    else
                    {
                        VisibleToolButton(false);
                        OwnerWindow.ChangeMenuPanelRight.VisibleToolButton(false);
                    }

                    OwnerWindow.ChangeMenuPosition(gridOpenMenu, true);
                    ChangeSideBar();
                }
                // Forcing a layout pass first lets AdjustOptionWindow work with the updated sizes
                // and positions.
                OwnerWindow.UpdateLayout();
                OwnerWindow.AdjustOptionWindow();
            }
        }

        /// <summary>
        /// 見た目を向きに合わせて変更します
        /// </summary>
        private void directionChange()
        {
            // The XAML default Tag of buttonPrevious is -1. The Japanese start type makes the left
            // button turn forward instead (Tag 1).
            switch (InitializePresentation.StartType)
            {
                // With the Japanese start type, the left button turns the page forward, so its Tag
                // and tooltip change.
                case ConstMembers.StartType.Japanese:
                    {
                        //左ページ送り
                        buttonPrevious.Tag = 1;
                        //ツールチップ変更
                        buttonPrevious.ToolTip = "次のページ";
                        break;
                    }
                // The English type and any other value keep the XAML settings.
                case ConstMembers.StartType.English:
                default:
                    {
                        //右ページ送り
                        //tag = -1
                        break;
                    }
            }

        }
    }


    /// <summary>
    /// ImageCopyWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class ImageCopyWindow : ReadOnlyContentWindow
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="targetFilePath">対象ページの画像ファイルのフルパス</param>
        public ImageCopyWindow(string targetFilePath)
        {
            this.InitializeComponent();
            // The path is stored here and used in Window_Loaded, so it must be set before the
            // window is shown.
            this.TargetFilePath = targetFilePath;
        }

        /// <summary>
        /// 画像コピー領域の取得された内容で、そのページの色付き画像を画像コピー領域の大きさに合わせて取得し、表示する。
        /// </summary>
        /// <param name="sender">発生させたオブジェクト</param>
        /// <param name="e">イベントの発生状況</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The control loads the colored image for TargetFilePath and sizes it to the copy
            // area.
            imageCopierControl.SetColorImage(this.TargetFilePath);
        }
    }
}
