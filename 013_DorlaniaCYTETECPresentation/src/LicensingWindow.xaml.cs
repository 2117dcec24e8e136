/*
 * Shows a modal trial-version notice before start-up. The constructor builds the license RTF path
 * relative to the executable and tries to load it into the rich text box. Only when that load
 * succeeds does it add the agreement line to the message and reveal the show/hide button. The
 * license panel starts collapsed, and the button toggles it. The start and cancel buttons set
 * IsAccepted and DialogResult.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Dorlania.CYTETEC.Presentation.Classes;

namespace Dorlania.CYTETEC.Presentation
{
	/// <summary>
	/// LicensingWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class LicensingWindow : Window
	{
		private const string TrialLicenseFileName = "CYTETECTrialLicense.rtf";
		/// <summary>
		/// Set to true by the start button and to false by cancel; it keeps its default false if
		/// the window is closed any other way.
		/// </summary>
		public bool IsAccepted;
		/// <summary>
		/// Tracks whether the license panel is expanded; it starts false to match the collapsed
		/// state set at the end of the constructor.
		/// </summary>
		private bool IsShowing;
		private bool IsLoadedLicenseFile;
		private string LicenseFilePath = "";
		public LicensingWindow()
		{
			this.InitializeComponent();
			
			//アプリケーション名を表示
			this.textBlockTitle.Text = Properties.Resources.APPLICATION_NAME;

			// Resolves to the Data folder two levels above the executable's directory.
			LicenseFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, InitializePresentation.ExePath, "../../Data", TrialLicenseFileName);
			//デフォルトのファイルがある場合は表示する
			LoadRtfFile(LicenseFilePath);
			
			//ライセンスファイルがなければライセンスメッセージを表示しない
			string str;

			str = "本プログラムは体験版です。" + Environment.NewLine + Environment.NewLine;
			str += "  ◆ 書き込みやユーザー設定(マイコレクションへの登録等)については、";
			str += "プログラム終了時にリセットされます。" + Environment.NewLine;
			str += "  ◆ ファイルの保存はできません。" + Environment.NewLine;
			// Only a successful LoadRtfFile sets this flag, so this check has to come after the
			// load call above.
			if (IsLoadedLicenseFile)
			{
				str += "  ◆ 使用許諾をお読みいただき、同意される方は「同意して起動」をクリックしてください。";
				buttonShowLicense.Visibility = Visibility.Visible;
			}
			this.TextBlockMessage.Text = str;
			LicenseRichTextBox.Visibility = Visibility.Collapsed;
			LicenseBorder.Visibility = Visibility.Collapsed;
		}


		#region ボタンのクリックイベント
		private void buttonStart_Click(object sender, RoutedEventArgs e)
		{
			IsAccepted = true;
			// Assigning DialogResult closes a window shown with ShowDialog and becomes that call's
			// return value.
			this.DialogResult = true;
		}
		private void buttonCancel_Click(object sender, RoutedEventArgs e)
		{
			IsAccepted = false;
			this.DialogResult = false;
		}
		#endregion

		private void Grid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Lets the borderless window be moved by dragging the grid; DragMove needs the left
			// button held down, which this event guarantees.
			this.DragMove();
		}

		private void LoadRtfFile(string RtfFile)
		{
			try
			{
				System.Windows.Documents.TextRange rtfTextRange
					= new System.Windows.Documents.TextRange(LicenseRichTextBox.Document.ContentStart, LicenseRichTextBox.Document.ContentEnd);
                // Open file
                System.IO.FileStream fStream = new System.IO.FileStream(RtfFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				rtfTextRange.Load(fStream, System.Windows.DataFormats.Rtf);
				fStream.Close();
				IsLoadedLicenseFile = true;
			}
			catch (Exception ex)
			{
                // On any failure, such as a missing file or unreadable RTF, the flag stays false,
                // so the license button stays hidden and no agreement line is added.
                Dorlania.CYTETEC.Presentation.Classes.MessageBoxEx.Show(null, "使用許諾の読み込みに失敗しました。" + Environment.NewLine
                                      + "---" + Environment.NewLine + ex.Message);

			}
		}

		private void buttonShowLicense_Click(object sender, RoutedEventArgs e)
		{
			if (IsLoadedLicenseFile)
			{
				if (IsShowing)
				{
					LicenseRichTextBox.Visibility = Visibility.Collapsed;
					LicenseBorder.Visibility = Visibility.Collapsed;
					buttonShowLicense.Content = " 使用許諾を表示 ";
				}
				else
				{
					LicenseRichTextBox.Visibility = Visibility.Visible;
					LicenseBorder.Visibility = Visibility.Visible;
					buttonShowLicense.Content = "使用許諾を非表示";
				}
				// Flipped after the visibility change, so the next click reverses it.
				IsShowing = !IsShowing;
			}

		}

		private void Window_ContentRendered(object sender, EventArgs e)
		{
		}
	}
}
