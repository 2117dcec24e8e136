using System.Windows;
using System.Windows.Controls;
using System.Drawing.Imaging;
using System.Windows.Threading;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCBlindColor.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UCBlindColor : UserControl
    {
        /// <summary>
        /// The seven colour items and their order come only from the XAML, so reordering there
        /// changes selection indexes.
        /// </summary>
        public UCBlindColor()
        {
            // Must run first, or listBoxColor and the named items stay null.
            InitializeComponent();
        }
    }
}
