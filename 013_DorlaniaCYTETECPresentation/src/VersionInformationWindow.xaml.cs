/*
 * Shows the application's file version and, when License.txt exists under InstallDataPath, a link
 * that opens it. The window is its own DataContext, so markup bindings reach the FileVersionInfo
 * dependency property, which the constructor fills from the executing assembly's file. The license
 * path is resolved once at construction and cleared if the file is missing. Clearing the path also
 * turns the license click handler into a no-op.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Shapes;
using System.Diagnostics;

namespace Dorlania.CYTETEC.Presentation
{
	/// <summary>
	/// スーパーテキストブックバージョン情報ウィンドウ
	/// </summary>
	public partial class VersionInformationWindow : Window
	{
		/// <summary>
		/// ライセンスへのパスです。
		/// </summary>
		private string licenseTextPath;

		/// <summary>
		/// ファイルバージョン情報
		/// </summary>
		public FileVersionInfo FileVersionInfo
		{
			// Reads and writes go through the dependency property so bindings are notified, and
			// the value stays null until the constructor sets it.
			get
			{
				return (FileVersionInfo)this.GetValue(FileVersionInfoProperty);
			}
			set
			{
				this.SetValue(FileVersionInfoProperty, value);
			}
		}

		/// <summary>
		/// <see cref="FileVersionInfo"/> 依存プロパティ
		/// </summary>
		public static readonly DependencyProperty FileVersionInfoProperty =
			DependencyProperty.Register(
			"FileVersionInfo",
			typeof(FileVersionInfo),
			typeof(VersionInformationWindow),
			new UIPropertyMetadata(null)
			);
                    
		public VersionInformationWindow()
		{
			this.InitializeComponent();
			this.DataContext = this;

			Assembly assembly = Assembly.GetExecutingAssembly();
			if (assembly != null)
				this.FileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);

			//ライセンスへのパスを取得します。ライセンスが存在しない場合は、ライセンスボタンを隠します。
			this.licenseTextPath = System.IO.Path.Combine(InitializePresentation.InstallDataPath, "License.txt");
			if (!File.Exists(this.licenseTextPath))
			{
				this.textBlockLicense.Visibility = Visibility.Collapsed;
				// A null path makes the IsNullOrEmpty check in hyperlinkLicense_Click skip the
				// open.
				this.licenseTextPath = null;
			}
		}

		private void hyperlinkLicense_Click(object sender, RoutedEventArgs e)
		{
			if (!String.IsNullOrEmpty(this.licenseTextPath))
				try
				{
					// Opens the file with its associated program, and any failure to start it is
					// ignored.
					Process.Start(this.licenseTextPath);
				}
				catch { }
		}

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
            // Marking the event handled stops it from going further once the address has been
            // passed to the system to open.
            e.Handled = true;
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
	}
}
