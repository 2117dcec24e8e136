/*
 * WPF user control derived from UCHtml5MenuCommonControl, whose constructor only loads its XAML
 * layout.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Dorlania.CYTETEC.Presentation;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCHtml5Color.xaml 的交互逻辑
    /// </summary>
    public partial class UCHtml5Color : UCHtml5MenuCommonControl
    {
        public UCHtml5Color()
        {
            // Loads the control's XAML markup; named child elements stay null until this runs.
            InitializeComponent();
        }
    }
}
