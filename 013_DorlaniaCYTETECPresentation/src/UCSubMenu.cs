/*
 * Menu user control that passes its XAML elements to the UCMenuControl base through shared fields.
 * It hides the material button when the hosting window's book settings name a missing file, and it
 * reports zoom and copy-mode state when asked.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// Interaction logic for UCSubMenu.xaml
    /// </summary>
    public partial class UCSubMenu : UCMenuControl
    {
        public UCSubMenu()
        {
            InitializeComponent();

            // These lines must follow InitializeComponent, which creates the panel, images and
            // radio button handed to the base class.
            this.MenuPanel = this.stackpanelMenuPanel;
            this.visualVisibleImage = this.imageVisualVisible;
            this.visualHiddenImage = this.imageVisualHidden;

            this.LinkEditMode = this.radioButtonEditMode;
        }

        /// <summary>
        /// UserControl Load Event.
        /// </summary>
        private void UCMenuControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Nothing happens outside a window, outside a PresenTemplateWindow, or without
            // BookSettingData. Otherwise the button is hidden whenever File.Exists returns false,
            // including for a null or empty path.
            Window win = Window.GetWindow(this);
            if (win != null)
            {
                PresenTemplateWindow ptw = win as PresenTemplateWindow;
                if (ptw != null)
                {
                    if (ptw.BookSettingData != null)
                    {
                        if (!File.Exists(ptw.BookSettingData.MaterialFilePath))
                        {
                            this.buttonMaterial.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Check zoom.
        /// </summary>
        public override void ZoomCheck(bool zoomInBottunEnable, bool zoomOutBottunEnable)
        {
            // The zoom-in flag drives both zoom-in buttons.
            this.buttonZoomIn.IsEnabled = zoomInBottunEnable;
            this.buttonZoomInPart.IsEnabled = zoomInBottunEnable;
            this.buttonZoomOut.IsEnabled = zoomOutBottunEnable;
        }

        /// <summary>
        /// Is radio button(copy mode) checked?
        /// </summary>
        public override bool IsCopyMode()
        {
            // A null IsChecked counts as not being in copy mode.
            return this.radioButtonCopyMode.IsChecked == null ? false : (bool)this.radioButtonCopyMode.IsChecked ? true : false;
        }

        private void buttonComparison_Click(object sender, RoutedEventArgs e)
        {
            this.popupClassList.IsOpen = true;
        }
    }
}
