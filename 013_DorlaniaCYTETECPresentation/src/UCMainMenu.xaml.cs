/*
 * Main menu control that hands its panel, visibility images and edit-mode radio button to members
 * inherited from UCMenuControl, then adjusts the ruler button, material tooltip and width to the
 * start type. Zoom and copy-mode state come from its own buttons, and the print list popup toggles
 * on a button click and closes once an item is pressed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;


namespace Dorlania.CYTETEC.Presentation
{
	/// <summary>
	/// UCMainMenu.xaml の相互作用ロジック
	/// </summary>
	public partial class UCMainMenu : UCMenuControl
	{
		public UCMainMenu()
		{
			InitializeComponent();

			// Assigned after InitializeComponent, because the named elements exist only once it
			// has run.
			this.MenuPanel = stackpanelMenuPanel;
			this.visualVisibleImage = this.imageVisualVisible;
			this.visualHiddenImage = this.imageVisualHidden;
			this.LinkEditMode = this.radioButtonEditMode;

			// Japanese, English and Social hide the ruler button and narrow the control to 105;
			// MathAndScience and any other value keep the XAML layout.
			switch (InitializePresentation.StartType)
			{
				case ConstMembers.StartType.Japanese:
					this.buttonRuler.Visibility = System.Windows.Visibility.Collapsed;
					buttonMaterial.ToolTip = "資料";
					this.Width = 105.0;
					break;
				case ConstMembers.StartType.English:
					this.buttonRuler.Visibility = System.Windows.Visibility.Collapsed;
					buttonMaterial.ToolTip = "指導素材・活動素材";
					this.Width = 105.0;
					break;
				case ConstMembers.StartType.Social:
					this.buttonRuler.Visibility = System.Windows.Visibility.Collapsed;
					buttonMaterial.ToolTip = "部品";
					this.Width = 105.0;
					break;
				case ConstMembers.StartType.MathAndScience:
					break;
			}

			// Each opening scrolls the list back to the top.
			popupPrintList.Opened += (source, e) => scrollViewerPrintList.ScrollToTop();
		}

		/// <summary>
		/// 表示時の設定
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void UCMenuControl_Loaded(object sender, RoutedEventArgs e)
		{
		}

		public override void ZoomCheck(bool zoomInBottunEnable, bool zoomOutBottunEnable)
		{
			this.buttonZoomIn.IsEnabled = zoomInBottunEnable;
			// Full and partial zoom-in share one flag.
			this.buttonZoomInPart.IsEnabled = zoomInBottunEnable;
			this.buttonZoomOut.IsEnabled = zoomOutBottunEnable;
		}

		public override bool IsCopyMode()
		{
			// IsChecked is nullable, and null counts as not copy mode.
			return (this.radioButtonCopyMode.IsChecked == null) ? false : this.radioButtonCopyMode.IsChecked.Value;
		}

		private void buttonOpenPrint_Click(object sender, RoutedEventArgs e)
		{
			this.popupPrintList.IsOpen = !this.popupPrintList.IsOpen;
		}

		protected override void printList_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			base.printList_PreviewMouseLeftButtonDown(sender, e);
			// Runs after the base handler, so the popup closes once an item has been pressed.
			popupPrintList.IsOpen = false;
		}
	}
}
