/*
 * Displays a file inside an embedded WPF WebBrowser by loading an HTML page built from a resource
 * template, and opens the window maximized. The left and right window-state buttons are updated
 * together. The right button's Tag ("max" or another value) records the window state, and both the
 * click handler and the SizeChanged handler read it. Script error dialogs are turned off through
 * reflection before the page loads. Closing the window disposes the browser and reactivates the
 * owner.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// Interaction logic for ShockwaveContentsWindow.xaml
    /// </summary>
    public partial class ShockwaveContentsWindow : ReadOnlyContentWindow
    {
        public ShockwaveContentsWindow(string targetFilePath)
        {
            InitializeComponent();

            this.TargetFilePath = targetFilePath;

            this.WindowState = System.Windows.WindowState.Maximized;

            // Silencing runs before NavigateToString so that errors from the generated page are
            // not shown as dialogs. If the underlying browser object is not available yet, the
            // call does nothing.
            hiddenScriptError(true);
            this.webBrowserShockwave.NavigateToString(createLoaderHtml(this.TargetFilePath));

            // The English, Japanese and Social start types hide both window-state buttons; other
            // start types keep them.
            switch (InitializePresentation.StartType)
            {
                case ConstMembers.StartType.English:
                case ConstMembers.StartType.Japanese:
                case ConstMembers.StartType.Social:

                    this.buttonWindowStateLeft.Visibility = Visibility.Collapsed;
                    this.buttonWindowStateRight.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// Brings the buttons back in line when the window state changes by means other than the
        /// buttons. A "max" Tag with a Normal window switches both buttons to "noarml" and the
        /// maximize caption. A "normal" Tag with a Maximized window switches them to "max". Any
        /// other Tag, such as "noarml", falls through to the maximized-only check below.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            switch (this.buttonWindowStateRight.Tag.ToString())
            {
                case "max":
                    if (this.WindowState == System.Windows.WindowState.Normal)
                    {
                        this.buttonWindowStateRight.Tag = "noarml";
                        this.buttonWindowStateRight.Content = "最大化";

                        this.buttonWindowStateLeft.Tag = "noarml";
                        this.buttonWindowStateLeft.Content = "最大化";
                    }
                    return;

                case "normal":
                    if (this.WindowState == System.Windows.WindowState.Maximized)
                    {
                        this.buttonWindowStateRight.Tag = "max";
                        this.buttonWindowStateRight.Content = "小さく表示";

                        this.buttonWindowStateLeft.Tag = "max";
                        this.buttonWindowStateLeft.Content = "小さく表示";
                    }
                    return;
            }

            if (this.WindowState == System.Windows.WindowState.Maximized)
            {
                this.buttonWindowStateRight.Tag = "max";
                this.buttonWindowStateRight.Content = "小さく表示";

                this.buttonWindowStateLeft.Tag = "max";
                this.buttonWindowStateLeft.Content = "小さく表示";
            }
        }

        /// <summary>
        /// The browser is pointed at nothing before it is disposed. Activating the owner returns
        /// focus to the window that opened this one.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            this.webBrowserShockwave.Source = null;
            this.webBrowserShockwave.Dispose();

            if (this.Owner != null)
            {
                this.Owner.Activate();
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void buttonWindowState_Click(object sender, RoutedEventArgs e)
        {
            switch (this.buttonWindowStateRight.Tag.ToString())
            {
                case "max":
                    this.WindowState = System.Windows.WindowState.Normal;

                    this.buttonWindowStateRight.Tag = "noarml";
                    this.buttonWindowStateRight.Content = "最大化";

                    this.buttonWindowStateLeft.Tag = "noarml";
                    this.buttonWindowStateLeft.Content = "最大化";
                    break;
                case "normal":
                // Any Tag other than "max", including "noarml", maximizes the window and sets both
                // buttons to "max".
                default:
                    this.WindowState = System.Windows.WindowState.Maximized;

                    this.buttonWindowStateRight.Tag = "max";
                    this.buttonWindowStateRight.Content = "小さく表示";

                    this.buttonWindowStateLeft.Tag = "max";
                    this.buttonWindowStateLeft.Content = "小さく表示";
                    break;
            }
        }

        private string createLoaderHtml(string targetFilePath)
        {
            string html = Properties.Resources.ShockwaveHtmlTemplate;

            // Each "$FilePath" in the template is replaced with the path exactly as passed. For
            // example, src="$FilePath" becomes src="C:\data\a.dcr".
            html = html.Replace("$FilePath", targetFilePath);

            return html;
        }

        /// <summary>
        /// Reads the WPF WebBrowser's non-public _axIWebBrowser2 field, which holds the wrapped
        /// ActiveX browser, and sets its Silent property; true suppresses script error dialogs. If
        /// either lookup returns null, the method returns without doing anything.
        /// </summary>
        private void hiddenScriptError(bool isHidden)
        {
            System.Reflection.FieldInfo fld = typeof(WebBrowser).GetField("_axIWebBrowser2", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (fld == null)
                return;

            object obj = fld.GetValue(this.webBrowserShockwave);
            if (obj == null)
                return;

            obj.GetType().InvokeMember("Silent", System.Reflection.BindingFlags.SetProperty, null, obj, new object[] { isHidden });
        }
    }
}
