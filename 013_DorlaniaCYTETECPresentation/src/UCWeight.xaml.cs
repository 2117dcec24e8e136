/*
 * Code-behind for a user control whose only behavior is loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorlania.CYTETEC.Presentation
{
    public partial class UCWeight : UserControl
    {
        public UCWeight()
        {
            InitializeComponent();
        }
    }
}
