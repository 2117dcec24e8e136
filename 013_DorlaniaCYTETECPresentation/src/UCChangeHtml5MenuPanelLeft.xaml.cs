/*
 * The left-side menu panel. It flips its arrow images and tooltips, shows or enables its tool
 * stacks, and drives the owner content window's menu when its open button is clicked.
 * ChangeSideBar picks images and tooltips from IsExPand as it was before the call, then flips the
 * flag. VisibleToolButton and EnableToolButton always act on the top and bottom stacks together.
 * ButtonMenuMove_Click does anything only when OwnerContentViewWindow is set and has both a
 * MenuBorder and a right panel. It branches on whether the menu sits on the left and whether it is
 * visible, then ends with AdjustOptionWindow.
 */
using System.Windows;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCChangeHtml5MenuPanelLeft.xaml の相互作用ロジック
    /// </summary>
    public partial class UCChangeHtml5MenuPanelLeft : UCChangeHtml5MenuPanelControl
    {
        public UCChangeHtml5MenuPanelLeft()
        {
            this.InitializeComponent();
            // Starts expanded, so the first ChangeSideBar shows the right-side images with the
            // open tooltip and leaves IsExPand false.
            this.IsExPand = true;
        }

        public override void ChangeSideBar()
        {
            if (this.IsExPand)
            {
                this.imageTopleft.Visibility = Visibility.Collapsed;
                this.imageBottomleft.Visibility = Visibility.Collapsed;
                this.imageTopright.Visibility = Visibility.Visible;
                this.imageBottomright.Visibility = Visibility.Visible;
                // The top and bottom buttons always share one tooltip.
                this.buttonOpenMenuTop.ToolTip = this.buttonOpenMenuBottom.ToolTip = this.openToolTip;
            }
            else
            {
                this.imageTopleft.Visibility = Visibility.Visible;
                this.imageBottomleft.Visibility = Visibility.Visible;
                this.imageTopright.Visibility = Visibility.Collapsed;
                this.imageBottomright.Visibility = Visibility.Collapsed;
                this.buttonOpenMenuTop.ToolTip = this.buttonOpenMenuBottom.ToolTip = this.hiddenToolTip;
            }

            // The flip comes last, so the branch above is chosen by the state before this call.
            this.IsExPand = !this.IsExPand;
        }

        public override void VisibleToolButton(bool isVisible = true)
        {
            if (isVisible)
            {
                this.stackPanelTopTool.Visibility = System.Windows.Visibility.Visible;
                this.stackPanelBottomTool.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // Hidden, unlike Collapsed, keeps the stacks' layout space, so the panel keeps its
                // size.
                this.stackPanelTopTool.Visibility = System.Windows.Visibility.Hidden;
                this.stackPanelBottomTool.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Changes only whether the stacks are enabled. Visibility is handled separately by
        /// VisibleToolButton.
        /// </summary>
        public override void EnableToolButton(bool isEnabled = true)
        {
            this.stackPanelTopTool.IsEnabled = isEnabled;
            this.stackPanelBottomTool.IsEnabled = isEnabled;
        }


        public override void ButtonMenuMove_Click(object sender, RoutedEventArgs e)
        {
            // Cleared only when the menu sits on the right and is visible. That path ends with a
            // canvas refit.
            bool resizeFlag = true;
            if (this.OwnerContentViewWindow != null)            // 他のツールバーを折りたたむ
            {
                // If either the menu border or the right panel is missing, nothing in this block
                // runs, and the refit below is skipped because resizeFlag is still true.
                if (this.OwnerContentViewWindow.MenuBorder != null && this.OwnerContentViewWindow.ChangeHtml5MenuPanelRight != null)
                {
                    // The menu belongs to this left side, so this branch toggles its open state.
                    if (this.OwnerContentViewWindow.MenuLeftPosition)
                    {
                        if (this.OwnerContentViewWindow.MenuBorder.Visibility == Visibility.Visible)    // 左メニュダイアログ非表示
                        {
                            // While the menu is visible, tool buttons on both panels are shown.
                            // The blank reset happens only when the top blank is taller than 1.
                            this.VisibleToolButton(true);
                            this.OwnerContentViewWindow.ChangeHtml5MenuPanelRight.VisibleToolButton(true);

                            if (this.OwnerContentViewWindow.TopBlankBorder.Height > 1)
                            {
                                this.OwnerContentViewWindow.SetDefalutBlank(true);
                            }
                        }
                        else
                        {
                            // While the menu is not visible, both panels hide their tool buttons.
                            // Here it is the left blank width that is checked against 1.
                            this.VisibleToolButton(false);
                            this.OwnerContentViewWindow.ChangeHtml5MenuPanelRight.VisibleToolButton(false);

                            if (this.OwnerContentViewWindow.LeftBlankBorder.Width > 1)
                            {
                                this.OwnerContentViewWindow.SetDefalutBlank(true);
                            }
                        }
                        // Both cases then toggle the owner's menu state with this panel's grid,
                        // flip this panel's arrows, and flag the owner for a blank layout change.
                        this.OwnerContentViewWindow.ChangeMenuOpenStatus(this.gridOpenMenu);
                        this.ChangeSideBar();
                        this.OwnerContentViewWindow.IsNeedBlankLayoutChange = true;
                    }
                    else
                    {
                        if (this.OwnerContentViewWindow.MenuBorder.Visibility == Visibility.Visible)    // 左メニュダイアログ非表示
                        {
                            // With the menu on the right and visible, only the right panel's
                            // arrows flip. Tool buttons and the blank flag stay as they are.
                            this.OwnerContentViewWindow.ChangeHtml5MenuPanelRight.ChangeSideBar();
                            resizeFlag = false;
                        }
                        else
                        {
                            this.VisibleToolButton(false);
                            this.OwnerContentViewWindow.ChangeHtml5MenuPanelRight.VisibleToolButton(false);

                            if (this.OwnerContentViewWindow.LeftBlankBorder.Width > 1)
                            {
                                this.OwnerContentViewWindow.SetDefalutBlank(true);
                            }
                            this.OwnerContentViewWindow.IsNeedBlankLayoutChange = true;
                        }
                        // In both right-side cases, the menu position is changed using this
                        // panel's gridOpenMenu, and then this panel's arrows flip.
                        this.OwnerContentViewWindow.ChangeMenuPosition(this.gridOpenMenu, true);
                        this.ChangeSideBar();
                    }

                    // Runs after every branch, as long as both the menu border and the right panel
                    // exist.
                    this.OwnerContentViewWindow.AdjustOptionWindow();
                }

                if (!resizeFlag)
                {
                    this.OwnerContentViewWindow.FitCanvasViewToContentBrowser(false);
                }
            }
        }
    }
}
