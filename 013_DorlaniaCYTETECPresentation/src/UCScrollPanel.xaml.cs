/*
 * Forwards up and down button clicks to the Flash control of the hosting PresenTemplateWindow as
 * MoveUp or MoveDown calls. The window is cached by UserControl_Loaded, so clicks before then are
 * ignored, as are clicks while the window is not flagged IsFlashWindow.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCScrollPanel.xaml 的交互逻辑
    /// </summary>
    public partial class UCScrollPanel : UserControl
    {
        private PresenTemplateWindow parentWindow;

        public UCScrollPanel()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The as cast yields null for any other window type, which leaves both buttons doing
            // nothing.
            parentWindow = Window.GetWindow(this) as PresenTemplateWindow;
        }



        private void buttonUp_Click(object sender, RoutedEventArgs e)
        {
            if (parentWindow != null && parentWindow.IsFlashWindow)
            {
                parentWindow.FlashControl.CallFunction("MoveUp");
            }
        }

        private void buttonDown_Click(object sender, RoutedEventArgs e)
        {
            if (parentWindow != null && parentWindow.IsFlashWindow)
            {
                parentWindow.FlashControl.CallFunction("MoveDown");
            }
        }
    }
}
