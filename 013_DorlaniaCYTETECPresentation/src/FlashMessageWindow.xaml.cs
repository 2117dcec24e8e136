/*
 * Code-behind for a message dialog: the button closes the dialog with a true result, and the
 * hyperlink opens its target URI through the shell.
 */
using System.Diagnostics;
using System.Windows;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// FlashMessageWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class FlashMessageWindow : Window
    {
        public FlashMessageWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any failure to launch the link is swallowed, so the dialog stays open.
                Process.Start(hyperlink.NavigateUri.AbsoluteUri);
            }
            catch
            {
            }
        }
    }
}
