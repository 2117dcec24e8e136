/*
 * A movable message dialog that shows the application name in its title text and closes when OK is
 * clicked. When given an owner window it is centred over that window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Dorlania.CYTETEC.Presentation
{
    public partial class CaptureMessageWindow : Window
    {
        public CaptureMessageWindow(Window owner = null)
        {
            InitializeComponent();

            this.textBlockTitle.Text = Properties.Resources.APPLICATION_NAME;

            if (owner != null)
            {
                this.Owner = owner;
                // CenterOwner only has an effect once Owner is set, so both are assigned together.
                // With a null owner, both keep their defaults.
                this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            }

        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Grid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left mouse button to be pressed, which this event ensures, so
            // pressing anywhere on the grid moves the whole window.
            DragMove();
        }
    }
}
