/*
 * A WPF user control derived from UCHtml5MenuCommonControl that adds nothing beyond loading its
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using Dorlania.CYTETEC.Common;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCHtml5LineStyle.xaml 的交互逻辑
    /// </summary>
    public partial class UCHtml5LineStyle : UCHtml5MenuCommonControl
    {
        public UCHtml5LineStyle()
        {
            // Builds the markup-declared elements, which stay null until this runs.
            InitializeComponent();
        }
    }
}
