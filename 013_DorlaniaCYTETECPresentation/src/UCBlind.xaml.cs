/*
 * Code-behind for a user control that does nothing more than load its XAML layout.
 */
using System.Windows.Controls;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// ブラインドの作成・消去とすべて消すボタン(処理は各設定画面が行う)
    /// </summary>
    public partial class UCBlind : UserControl
    {
        public UCBlind()
        {
            InitializeComponent();
        }
    }
}
