/*
 * Loads the XAML layout and nothing more; the control keeps no state or handlers of its own.
 */
using System.Windows.Controls;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// タイマーの数字入力キー(押されたキーの数字はTagに持つ、処理はStopWatchWindowが行う)
    /// </summary>
    public partial class UCNumKey : UserControl
    {
        public UCNumKey()
        {
            InitializeComponent();
        }
    }
}
