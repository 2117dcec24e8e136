/*
 * Hosts a SettingPage in a frame as a small tool window over a presentation or HTML5 viewer, with
 * a compact minimum mode toggled by buttonMinimum. That mode lives in the static
 * SettingPage.MinimumMonode: Window_Closed stores it, and Window_Loaded or
 * Window_SourceInitialized replay the toggle so the next window opens the same way. When toggling,
 * the window is moved to stay inside the owner's right edge, and windows right of the owner's
 * center keep their right edge fixed. An HTML5 content viewer owner is swapped for its canvas
 * viewer after the close handler is attached.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Dorlania.CYTETEC.Common.Xml;
using Dorlania.CYTETEC.Presentation.Common.Image;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// SettingWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingWindow : Window
    {
        private SettingPage contentPage;

        public string ContentPageTitle
        {
            get
            {
                // A null or empty page title is exposed as "".
                return !string.IsNullOrEmpty(contentPage.Title) ? contentPage.Title : "";
            }
        }

        public SettingWindow(SettingPage pageData)
        {
            InitializeComponent();
            // With no page, the frame stays empty and contentPage is never set.
            if (pageData == null)
            {
                return;
            }
            this.contentPage = pageData;
            this.frameSettingFrame.Content = this.contentPage;
            // Non-stamp pages are capped at 170 wide. The stamp page instead gets an opaque white
            // background, width sized to content and a limited height.
            if (!(this.contentPage is SettingStampPage))
            {
                base.MaxWidth = 170.0;
            }
            else
            {
                // Height is the screen height minus a 10-unit margin and the caption, scaled by
                // DPI and capped at 700. For example, screen 1080, caption 23 and scale 1.0 give
                // 1047, which is capped to 700.
                base.Height = Math.Min(InitializePresentation.ScreenHeight - (10.0 + System.Windows.Forms.SystemInformation.CaptionHeight) * InitializePresentation.SystemDpiScale, 700.0);
                base.AllowsTransparency = false;
                this.Background = Brushes.White;
                base.SizeToContent = SizeToContent.Width;
            }
            // The page gets a reference back to its hosting window through Tag.
            this.contentPage.Tag = this;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (base.Owner != null && base.Owner is PresenTemplateWindow)
            {
                // Replaying the toggle re-enters minimum mode when the previous settings window
                // closed minimized.
                if (SettingPage.MinimumMonode)
                {
                    this.buttonMinimum_Click(null, null);
                }
                (base.Owner as PresenTemplateWindow).AdjustOptionWindow();
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // A hidden close button marks minimum mode, so that state is what gets remembered for
            // the next window.
            SettingPage.MinimumMonode = ((this.buttonClose.Visibility == Visibility.Visible) ? false : true);
            if (base.Owner != null)
            {
                base.Owner.Activate();
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            base.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.DragMove();
        }

        private void buttonMinimum_Click(object sender, RoutedEventArgs e)
        {
            // A maximized owner's Left does not give its on-screen position, so
            // InitializePresentation.LeftMargin is used as its left edge instead.
            double left_owner = (base.Owner.WindowState == WindowState.Maximized) ? InitializePresentation.LeftMargin : base.Owner.Left;
            // The right edge is captured before the mode changes, so it can be restored as an
            // anchor after the width changes.
            double right_myself = base.Left + base.ActualWidth;
            // A visible close button means the window is currently full size, so this click
            // collapses it. MinWidth 0 lets it shrink, and 170 restores the normal floor.
            if (this.buttonClose.Visibility == Visibility.Visible)
            {
                this.buttonMinimum.Content = "▼";
                this.buttonMinimum.ToolTip = "メニューを元のサイズに戻す";
                base.MinWidth = 0.0;
            }
            else
            {
                this.buttonMinimum.Content = "―";
                this.buttonMinimum.ToolTip = "メニューを小さくする";
                base.MinWidth = 170.0;
            }
            // The page switches its own layout and returns the close button's new visibility,
            // which from then on records the mode.
            this.buttonClose.Visibility = this.contentPage.ChangeMinimumMode();
            // If the window sticks out past the owner's right edge, it is shifted so its right
            // edge sits 10 units inside. For example, owner 0 to 1000 and window left 900 width
            // 200 give Left = 900 + 1000 - 1100 - 10 = 790.
            if (base.Owner != null && left_owner + base.Owner.ActualWidth < base.Left + base.ActualWidth)
            {
                base.Left += left_owner + base.Owner.ActualWidth - (base.Left + base.ActualWidth) - 10.0;
            }

            if (base.Owner == null) return;

            double center_owner = left_owner + base.Owner.ActualWidth / 2;
            // Windows right of the owner's center keep their previous right edge, so collapsing
            // shrinks them toward the right rather than the left.
            if (center_owner < base.Left)
            {
                if (this.buttonClose.Visibility == Visibility.Collapsed)
                {
                    // The collapsed width is estimated as the panel margin, two button widths and
                    // three button margins.
                    double width = this.stackPanelSysButton.Margin.Left + (this.buttonMinimum.ActualWidth * 2) + this.buttonMinimum.Margin.Left * 3;
                    base.Left = right_myself - width;
                    return;
                }
                base.Left = right_myself - base.ActualWidth;
            }
        }

        /// <summary>
        /// For an HTML5 content viewer owner, the mode replay and AdjustOptionWindow run while that
        /// viewer is still Owner. Its close handler is attached before ownership moves.
        /// </summary>
        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            if (base.Owner != null && base.Owner is Html5ContentViewWindow)
            {
                Html5ContentViewWindow contentViewer = (Html5ContentViewWindow)base.Owner;
                Html5CanvasViewWindow canvasViewer = contentViewer.CanvasViewWindow;
                if (SettingPage.MinimumMonode)
                {
                    this.buttonMinimum_Click(null, null);
                }
                contentViewer.AdjustOptionWindow();
                base.Closed += new EventHandler(contentViewer.openedSettingWindow_Closed);
                // Re-owning to the canvas viewer keeps this window tied to the canvas from here
                // on.
                base.Owner = canvasViewer;
            }
        }
    }
}
