/*
 * A settings page that puts the content window's canvas into eraser mode when it loads. The
 * constructor keeps the owning Html5ContentViewWindow and shows the title only when one is given.
 * Page_Loaded applies the eraser style, switches the canvas mode and marks the eraser list item
 * selected. Any exception in those steps is shown to the user in a warning box.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Dorlania.CYTETEC.Presentation
{
    public partial class SettingHtml5EraserPage : SettingPage
    {
        private Html5ContentViewWindow contentViewWindow;
        private const string eraser = "listBoxItemEraser";

        public SettingHtml5EraserPage(Html5ContentViewWindow ContentViewWindow, string title = "")
        {
            this.InitializeComponent();

            this.contentViewWindow = ContentViewWindow;

            // With an empty or null title, the title block is left exactly as the XAML defines it.
            if (!string.IsNullOrEmpty(title))
            {
                this.textBlockTitle.Visibility = System.Windows.Visibility.Visible;
                this.textBlockTitle.Text = title;
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The style is applied before the mode switch, and the list item is selected only
                // after both calls succeed.
                this.contentViewWindow.CanvasViewWindow.SetEraserStyle();
                this.contentViewWindow.CanvasViewWindow.SetModeNow("EraserMode", null);
                this.UCEraserMode.listBoxItemEraser.IsSelected = true;
            }
            catch (Exception ex)
            {
                // The error goes into a dialog owned by the page's window, so a failed load leaves
                // the page open instead of propagating.
                Classes.MessageBoxEx.Show(Window.GetWindow(this), "消しゴムの起動に失敗しました。\n\n【エラー詳細】" + ex.Message, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
    }
}
