/*
 * Loads the XAML layout only; clicks and any state are handled outside this control.
 */
using System.Windows.Controls;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// 教具(定規・三角定規・分度器・コンパス)のボタン(処理はSettingRulerPageが行う)
    /// </summary>
    public partial class UCRuler : UserControl
    {
        public UCRuler()
        {
            InitializeComponent();
        }
    }
}
