/*
 * Right-hand menu switch panel of the HTML5 content view window. It starts in the expanded state.
 * ChangeSideBar flips that flag and swaps the arrow images and tooltips. The menu move click
 * coordinates this panel, the owner's left panel and the owner window: it either opens or closes
 * the menu where it is, or moves the menu to this side. The top and bottom tool stacks are always
 * shown, hidden or enabled together.
 */
using System.Windows;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCChangeHtml5MenuPanelRight.xaml の相互作用ロジック（UCChangeHtml5MenuPanelLeft の左右反転）
    /// </summary>
    public partial class UCChangeHtml5MenuPanelRight : UCChangeHtml5MenuPanelControl
    {
        public UCChangeHtml5MenuPanelRight()
        {
            this.InitializeComponent();
            // Because the panel starts expanded, the first ChangeSideBar call shows the
            // left-pointing images with the "show menu" tooltip and clears the flag.
            this.IsExPand = true;
        }

        /// <summary>
        /// When expanded, the right arrows are collapsed and the left arrows are shown with the
        /// open-menu tooltip; when collapsed it does the reverse. The flag is flipped at the end,
        /// so every call toggles the state.
        /// </summary>
        public override void ChangeSideBar()
        {
            if (this.IsExPand)
            {
                this.imageTopright.Visibility = Visibility.Collapsed;
                this.imageBottomright.Visibility = Visibility.Collapsed;
                this.imageTopleft.Visibility = Visibility.Visible;
                this.imageBottomleft.Visibility = Visibility.Visible;
                this.buttonOpenMenuTop.ToolTip = this.buttonOpenMenuBottom.ToolTip = this.openToolTip;
            }
            else
            {
                this.imageTopright.Visibility = Visibility.Visible;
                this.imageBottomright.Visibility = Visibility.Visible;
                this.imageTopleft.Visibility = Visibility.Collapsed;
                this.imageBottomleft.Visibility = Visibility.Collapsed;
                this.buttonOpenMenuTop.ToolTip = this.buttonOpenMenuBottom.ToolTip = this.hiddenToolTip;
            }

            this.IsExPand = !this.IsExPand;
        }

        public override void VisibleToolButton(bool isVisible = true)
        {
            // Hidden, not Collapsed, is used so the stacks keep their space in the layout and the
            // panel does not change size when the tools are hidden.
            this.stackPanelTopTool.Visibility = this.stackPanelBottomTool.Visibility = isVisible ? Visibility.Visible : Visibility.Hidden;
        }

        public override void EnableToolButton(bool isEnabled = true)
        {
            this.stackPanelTopTool.IsEnabled = isEnabled;
            this.stackPanelBottomTool.IsEnabled = isEnabled;
        }

        public override void ButtonMenuMove_Click(object sender, RoutedEventArgs e)
        {
            // resizeFlag is cleared only when the menu is on the left and visible. In that case
            // the canvas is fitted again after the layout changes.
            bool resizeFlag = true;
            if (this.OwnerContentViewWindow != null)
            {
                if (this.OwnerContentViewWindow.MenuBorder != null && this.OwnerContentViewWindow.ChangeHtml5MenuPanelLeft != null)
                {
                    // The menu is already on this side. Both panels show their tools if the menu
                    // border is visible and hide them if it is not. SetDefalutBlank(true) is
                    // called only when the blank border for that case is larger than 1: the top
                    // border's height when visible, the left border's width when hidden.
                    if (!this.OwnerContentViewWindow.MenuLeftPosition)
                    {
                        if (this.OwnerContentViewWindow.MenuBorder.Visibility == Visibility.Visible)
                        {
                            this.VisibleToolButton(true);
                            this.OwnerContentViewWindow.ChangeHtml5MenuPanelLeft.VisibleToolButton(true);

                            if (this.OwnerContentViewWindow.TopBlankBorder.Height > 1)
                            {
                                this.OwnerContentViewWindow.SetDefalutBlank(true);
                            }
                        }
                        else
                        {
                            this.VisibleToolButton(false);
                            this.OwnerContentViewWindow.ChangeHtml5MenuPanelLeft.VisibleToolButton(false);

                            if (this.OwnerContentViewWindow.LeftBlankBorder.Width > 1)
                            {
                                this.OwnerContentViewWindow.SetDefalutBlank(true);
                            }
                        }
                        // After that, the owner toggles the menu's open state, this panel's arrows
                        // flip, and the blank layout is flagged so it will be recomputed.
                        this.OwnerContentViewWindow.ChangeMenuOpenStatus(this.gridOpenMenu);
                        this.ChangeSideBar();
                        this.OwnerContentViewWindow.IsNeedBlankLayoutChange = true;
                    }
                    else
                    {
                        // The menu is on the left. If it is visible, only the left panel's arrows
                        // flip. If it is hidden, both panels hide their tools as in the closed
                        // case above.
                        if (this.OwnerContentViewWindow.MenuBorder.Visibility == Visibility.Visible)
                        {
                            this.OwnerContentViewWindow.ChangeHtml5MenuPanelLeft.ChangeSideBar();
                            resizeFlag = false;
                        }
                        else
                        {
                            this.VisibleToolButton(false);
                            this.OwnerContentViewWindow.ChangeHtml5MenuPanelLeft.VisibleToolButton(false);

                            if (this.OwnerContentViewWindow.LeftBlankBorder.Width > 1)
                            {
                                this.OwnerContentViewWindow.SetDefalutBlank(true);
                            }
                            this.OwnerContentViewWindow.IsNeedBlankLayoutChange = true;
                        }
                        // In both left-side cases the menu is moved to this side and this panel's
                        // arrows flip.
                        this.OwnerContentViewWindow.ChangeMenuPosition(this.gridOpenMenu, true);
                        this.ChangeSideBar();
                    }

                    // This runs after every branch, as long as both MenuBorder and the left panel
                    // exist.
                    this.OwnerContentViewWindow.AdjustOptionWindow();
                }

                // This sits outside the check for MenuBorder and the left panel, but resizeFlag
                // can only be false when both were present.
                if (!resizeFlag)
                {
                    this.OwnerContentViewWindow.FitCanvasViewToContentBrowser(false);
                }
            }
        }
    }
}
