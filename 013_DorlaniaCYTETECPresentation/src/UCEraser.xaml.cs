/*
 * Only loads its XAML layout in the constructor; no behavior is defined here.
 */
using System.Windows.Controls;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// 消しゴムとすべて消すボタン(処理は各設定画面が行う)
    /// </summary>
    public partial class UCEraser : UserControl
    {
        public UCEraser()
        {
            InitializeComponent();
        }
    }
}
