/*
 * Turns left and right button clicks into "MoveLeft" and "MoveRight" calls on the FlashControl of
 * the PresenTemplateWindow that hosts it, which is looked up once when the control loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorlania.CYTETEC.Presentation
{
    public partial class UCScrollHorizontalPanel : UserControl
    {
        private PresenTemplateWindow parentWindow;

        public UCScrollHorizontalPanel()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The as-cast leaves the field null when the control sits in any other window type, so
            // both buttons then do nothing.
            this.parentWindow = Window.GetWindow(this) as PresenTemplateWindow;
        }

        private void buttonRight_Click(object sender, RoutedEventArgs e)
        {
            if (this.parentWindow != null)
            {
                this.parentWindow.FlashControl.CallFunction("MoveRight");
            }
        }

        private void buttonLeft_Click(object sender, RoutedEventArgs e)
        {
            if (this.parentWindow != null)
            {
                this.parentWindow.FlashControl.CallFunction("MoveLeft");
            }
        }
    }
}
