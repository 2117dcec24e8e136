/*
 * A user control that re-raises clicks from buttons wired to button_Click as its own ItemClick
 * event, passing the original button as the sender.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCAdditionalBoard.xaml の相互作用ロジック
    /// </summary>
    public partial class UCAdditionalBoard : UserControl
    {
        public event RoutedEventHandler ItemClick;

        public UCAdditionalBoard()
        {
            this.InitializeComponent();
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Without any subscriber, a click does nothing.
            if (ItemClick != null)
            {
                ItemClick(sender, e);
            }
        }
    }
}
