/*
 * Right-hand menu switch panel for the presentation template window. During construction it loads
 * the XAML, adjusts the page button for the Japanese start type, and marks the panel as expanded.
 * ChangeSideBar toggles that flag along with the arrow images and tooltips. The move click keeps
 * this panel and the owner's left panel in step, then forces a relayout before the option window
 * is adjusted.
 */
using System.Windows;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCChangeMenuPanelRight.xaml の相互作用ロジック（UCChangeMenuPanelLeft の左右反転）
    /// </summary>
    public partial class UCChangeMenuPanelRight : UCChangeMenuPanel
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UCChangeMenuPanelRight()
        {
            this.InitializeComponent();
            // This must run after InitializeComponent, because it writes to buttonNext, which
            // exists only once the XAML has been loaded.
            this.directionChange();
            IsExPand = true;
        }

        /// <summary>
        /// メニューパネルの展開フラグを変更
        /// </summary>
        public override void ChangeSideBar()
        {
            // When expanded, the right arrows are hidden and the left arrows shown with the
            // show-menu tooltip; when collapsed it does the reverse. The flag flips at the end, so
            // every call toggles the state.
            if (IsExPand)
            {
                this.imageTopright.Visibility = Visibility.Hidden;
                this.imageTopleft.Visibility = Visibility.Visible;
                this.imageBottomright.Visibility = Visibility.Hidden;
                this.imageBottomleft.Visibility = Visibility.Visible;
                this.buttonOpenMenuTop.ToolTip = openToolTip;
                this.buttonOpenMenuBottom.ToolTip = openToolTip;
            }
            else
            {
                this.imageTopleft.Visibility = Visibility.Hidden;
                this.imageTopright.Visibility = Visibility.Visible;
                this.imageBottomleft.Visibility = Visibility.Hidden;
                this.imageBottomright.Visibility = Visibility.Visible;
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
            // Hidden rather than Collapsed is used so the stacks keep their space in the layout
            // while the tools are not shown.
            if (isVisible)
            {
                this.stackPanelTopTool.Visibility = System.Windows.Visibility.Visible;
                this.stackPanelBottomTool.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.stackPanelTopTool.Visibility = System.Windows.Visibility.Hidden;
                this.stackPanelBottomTool.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// ツールボタンの有効状態を変更
        /// </summary>
        public override void EnableToolButton(bool isEnabled = true)
        {
            this.stackPanelTopTool.IsEnabled = isEnabled;
            this.stackPanelBottomTool.IsEnabled = isEnabled;
        }

        /// <summary>
        /// 表示サイドバーの移動ボタン押下時のイベント
        /// </summary>
        public override void ButtonMenuMove_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens unless the owner, its menu border and its left panel all exist.
            if (null != OwnerWindow && null != OwnerWindow.MenuBorder && null != OwnerWindow.ChangeMenuPanelLeft)
            {
                // The menu is on this side. Both panels show their tools if the menu border is
                // visible and hide them otherwise. Then the owner toggles the menu and this
                // panel's arrows flip.
                if (!OwnerWindow.MenuLeftPosition)
                {
                    if (OwnerWindow.MenuBorder.Visibility == System.Windows.Visibility.Visible)
                    {
                        VisibleToolButton(true);
                        OwnerWindow.ChangeMenuPanelLeft.VisibleToolButton(true);
                    }
                    else
                    {
                        VisibleToolButton(false);
                        OwnerWindow.ChangeMenuPanelLeft.VisibleToolButton(false);
                    }
                    OwnerWindow.ChangeMenuOpenStatus(gridOpenMenu);
                    ChangeSideBar();
                }
                else
                {
                    // The menu is on the left. If it is visible, only the left panel's arrows
                    // flip; if not, both panels hide their tools. In either case the menu is then
                    // moved here and this panel's arrows flip.
                    if (OwnerWindow.MenuBorder.Visibility == System.Windows.Visibility.Visible)
                    {
                        OwnerWindow.ChangeMenuPanelLeft.ChangeSideBar();
                    }
                    else
                    {
                        VisibleToolButton(false);
                        OwnerWindow.ChangeMenuPanelLeft.VisibleToolButton(false);
                    }
                    OwnerWindow.ChangeMenuPosition(gridOpenMenu, true);
                    ChangeSideBar();
                }
                // UpdateLayout is called first so the changes above are applied to the layout
                // before AdjustOptionWindow runs.
                OwnerWindow.UpdateLayout();
                OwnerWindow.AdjustOptionWindow();
            }
        }

        /// <summary>
        /// 見た目を向きに合わせて変更します
        /// </summary>
        private void directionChange()
        {
            // Only the Japanese start type changes anything: the next button gets Tag -1 and the
            // "previous page" tooltip. Every other start type keeps the values set in the XAML.
            switch (InitializePresentation.StartType)
            {
                case ConstMembers.StartType.Japanese:
                    {
                        //右ページ戻し
                        buttonNext.Tag = -1;
                        buttonNext.ToolTip = "前のページ";
                        break;
                    }
                default:
                    {
                        //tag = 1
                        break;
                    }
            }
        }
    }
}
