/*
 * Code-behind for a user control derived from UCHtml5MenuCommonControl; its constructor only loads
 * the XAML-defined layout through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCHtml5Weight.xaml 的交互逻辑
    /// </summary>
    public partial class UCHtml5Weight : UCHtml5MenuCommonControl
    {
        public UCHtml5Weight()
        {
            InitializeComponent();
        }
    }
}
