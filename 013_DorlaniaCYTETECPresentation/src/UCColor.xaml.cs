/*
 * WPF user control whose constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCColor.xaml 的交互逻辑
    /// </summary>
    public partial class UCColor : UserControl
    {
        public UCColor()
        {
            // Builds the XAML content; named elements are not set until this runs.
            InitializeComponent();
        }
    }
}
