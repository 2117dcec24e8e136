/*
 * Code-behind for a WPF user control whose content comes entirely from its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorlania.CYTETEC.Presentation
{
	/// <summary>
	/// UCLineStyle.xaml 的交互逻辑
	/// </summary>
	public partial class UCLineStyle : UserControl
	{
		public UCLineStyle()
		{
			this.InitializeComponent();
		}
	}
}
