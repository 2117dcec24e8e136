/*
 * User control that forwards each Checked event reaching its handler to SettingChanged
 * subscribers, then stops it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorlania.CYTETEC.Presentation
{
	/// <summary>
	/// UCFlashCardCustomCardType.xaml の相互作用ロジック
	/// </summary>
	public partial class UCFlashCardCustomCardType : UserControl
	{
		#region Public Event

		public RoutedEventHandler SettingChanged;
		
		#endregion

		public UCFlashCardCustomCardType()
		{
			this.InitializeComponent();
		}
		
		#region Event Handlers

		private void StackPanel_Checked(object sender, RoutedEventArgs e)
		{
			if(this.SettingChanged != null)
			{
				// Subscribers get null sender and arguments, so cannot tell which option changed.
				this.SettingChanged(null, null);
			}
			// Marking it handled stops the Checked event bubbling to ancestor elements.
			e.Handled = true;
		}

		#endregion
	}
}
