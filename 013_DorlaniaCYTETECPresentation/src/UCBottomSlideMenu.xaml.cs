/*
 * Code-behind for a bottom menu control whose hide button asks the hosting content window to hide
 * the slide menu.
 */
using System.Windows;

namespace Dorlania.CYTETEC.Presentation
{
    public partial class UCBottomSlideMenu : UCHtml5MenuCommonControl
    {
        public UCBottomSlideMenu()
        {
            this.InitializeComponent();
        }

        private void buttonSlideMenuHide_Click(object sender, RoutedEventArgs e)
        {
            Html5ContentViewWindow wnd = (Html5ContentViewWindow)Window.GetWindow(this);
            // GetWindow returns null when the control is not inside a window, so the click then
            // does nothing.
            if (wnd != null)
            {
                wnd.HideSlideMenu();
            }
        }
    }
}
