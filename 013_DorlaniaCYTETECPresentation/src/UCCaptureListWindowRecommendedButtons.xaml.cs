/*
 * Handles the button row of the capture list window. Each handler finds the hosting window with
 * Window.GetWindow and works through CaptureListWindow. The remove and export handlers walk every
 * ListBox in MainWrapPanel, collect the image paths of checked UCCheckImage items, and pass them
 * to RemoveImages or CopyImages. Other buttons close the window, open the recommended images
 * dialog, open the capture folder, or start the print program whose path is set in the
 * constructor. Several handlers swallow exceptions, so a failure there ends silently.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Diagnostics;
using System.IO;

using System.Windows.Threading;


using Dorlania.CYTETEC.Common;
using Dorlania.CYTETEC.Common.IO;
using Dorlania.CYTETEC.Presentation.Classes;
using Directory = System.IO.Directory;

namespace Dorlania.CYTETEC.Presentation
{
	/// <summary>
	/// UCCaptureListWindowRecommendedButtons.xaml の相互作用ロジック
	/// </summary>
	public partial class UCCaptureListWindowRecommendedButtons : UserControl
	{
		public string cytetecPrintExePath;

		public UCCaptureListWindowRecommendedButtons()
		{
			InitializeComponent();

			// Resolved once, two folders above InitializePresentation.ExePath; an empty result is
			// reported only when the start button is pressed.
			cytetecPrintExePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, InitializePresentation.ExePath, @"../../System/Print/cytetec.exe");
		}

		//閉じる
		private void buttonClose_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				Window ownWin = Window.GetWindow(this);
				// If the control is not in a window, GetWindow gives null, Close throws, and the
				// catch makes the click do nothing.
				ownWin.Close();
			}
			catch
			{
			}
		}

		//削除
		private void buttonRemove_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				CaptureListWindow captureListWindow = (CaptureListWindow)(Window.GetWindow(this));

				List<string> removeImagesPathList = new List<string>();

				for (int i = 0; i < captureListWindow.MainWrapPanel.Children.Count; i++)
				{
					// A child that is not a ListBox, or an item that is not a UCCheckImage, throws
					// here and skips only the rest of that child; paths already collected are
					// kept.
					try
					{
						ListBox targetListBox = (ListBox)(captureListWindow.MainWrapPanel.Children[i]);

						for (int j = 0; j < targetListBox.Items.Count; j++)
						{
							UCCheckImage targetCheckImage = (UCCheckImage)(targetListBox.Items[j]);
							if (targetCheckImage.CheckBoxImage.IsChecked == true)
							{
								removeImagesPathList.Add(targetCheckImage.imagePath);
							}
						}
					}
					catch
					{
					}
				}

				if (removeImagesPathList.Count > 0)
				{
					// The remove and export buttons are turned off here only when RemoveImages
					// reports success.
					if (captureListWindow.RemoveImages(removeImagesPathList))
					{
						captureListWindow.ChangeStateRemoveButton(false);
						captureListWindow.ChangeStateExportButton(false);
					}
				}

				// This also turns the buttons off when no images remain, even if nothing was
				// removed.
				if (captureListWindow.IsImageCountZero() == true)
				{
					captureListWindow.ChangeStateRemoveButton(false);
					captureListWindow.ChangeStateExportButton(false);
				}
			}
			catch
			{
			}

		}

		//おすすめ画像ウィンドウを開く
		private void buttonRecommended_Click(object sender, RoutedEventArgs e)
		{
			// A null from GetWindow passes through the cast, so the check below catches a missing
			// owner; a window of another type throws at the cast instead.
			CaptureListWindow captureListWindow = (CaptureListWindow)(Window.GetWindow(this));

			//親ウィンドウが見つからないならここで終了
			if (captureListWindow == null)
			{
				MessageBoxEx.Show((Window)Window.GetWindow(this), "おすすめ画像がありません。",
											MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			//リストの上限を超えているならここで終了
			if (captureListWindow.IsOverMaxImageCount() == true)
			{
				string messageStr = string.Format("保存できるキャプチャ画像の上限は{0}枚です。", 20) + System.Environment.NewLine + "先にキャプチャ画像リストから削除してください。";
				MessageBoxEx.Show(null, messageStr,		
											MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}




			// The dialog is built before its success flag can be read; when initialisation fails,
			// it is closed without being shown.
			RecommendedImagesWindow recommendedImagesWindow = new RecommendedImagesWindow(
																	(CaptureListWindow)(Window.GetWindow(this)));

			//ウィンドウの初期化が成功している場合のみ
			if (recommendedImagesWindow.IsInitSuccess == true)
			{
				recommendedImagesWindow.ShowDialog();
			}
			else
			{
				MessageBoxEx.Show((Window)Window.GetWindow(this), "おすすめ画像が取得できませんでした。",
											MessageBoxButton.OK, MessageBoxImage.Error);

				recommendedImagesWindow.Close();
			}
		}

		//エクスプローラ画面起動
		private void buttonOpenExplorer_Click(object sender, RoutedEventArgs e)
		{
			CaptureListWindow captureListWindow = (CaptureListWindow)(Window.GetWindow(this));
			if (captureListWindow != null)
			{
				// Opens the capture folder through the shell, then closes the capture list window.
				Process.Start(captureListWindow.GetCaptureFolderPath());
				captureListWindow.Close();
			}
		}

		//プリントDBを起動
		private void buttonStartCYTETEC_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (string.IsNullOrEmpty(cytetecPrintExePath))
				{
					// An empty path is sent into the catch, so the user sees the same warning as
					// for a failed start.
					throw new Exception();
				}

				//プリントDBが起動していない場合のみ起動　起動済の場合は最大化
				if (!Common.Check.CustomMutex.ActivateProcess("cytetec"))
				{
					// Reached only when ActivateProcess returns false; when it returns true, no
					// new process is started.
					Process.Start(cytetecPrintExePath);
				}
			}
			catch
			{
				MessageBoxEx.Show(null, "Studyaid D.B.（プリント作成システム）を起動できませんでした。\nお使いのパソコンに正しくインストールされているかご確認ください。",
					MessageBoxButton.OK, MessageBoxImage.Warning);
			}
		}

		//エクスポート
		private void buttonExport_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				CaptureListWindow captureListWindow = (CaptureListWindow)(Window.GetWindow(this));

				List<string> exportImagesPathList = new List<string>();

				for (int i = 0; i < captureListWindow.MainWrapPanel.Children.Count; i++)
				{
					try
					{
						ListBox targetListBox = (ListBox)(captureListWindow.MainWrapPanel.Children[i]);

						for (int j = 0; j < targetListBox.Items.Count; j++)
						{
							UCCheckImage targetCheckImage = (UCCheckImage)(targetListBox.Items[j]);

							if (targetCheckImage.CheckBoxImage.IsChecked == true)
							{
								exportImagesPathList.Add(targetCheckImage.imagePath);
							}
						}
					}
					catch
					{
					}
				}

				if (exportImagesPathList.Count > 0)
				{
					System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();

					dialog.Description = "チェックのついている画像をエクスポートします。フォルダを選択してください。" + Environment.NewLine + "(※同名のファイルがある場合は上書きされます)";
					dialog.RootFolder = Environment.SpecialFolder.Desktop;

					//前回のエクスポート先のディレクトリがあった場合は初期表示させておく
					if (Directory.Exists(CaptureListWindow.LastExportFolderPath))
					{
						// The last export folder is preset only if it still exists; otherwise the
						// dialog starts at the Desktop root.
						dialog.SelectedPath = CaptureListWindow.LastExportFolderPath;
					}

					//ダイアログボックスが OK とともに閉じられたかどうかの識別値
					if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						// Stored on the CaptureListWindow type rather than this instance, so the
						// next export in any capture list window starts from this folder.
						CaptureListWindow.LastExportFolderPath = dialog.SelectedPath;

						// The chosen folder is opened only when CopyImages returns more than zero.
						if (captureListWindow.CopyImages(exportImagesPathList, dialog.SelectedPath) > 0)
						{
							Process.Start(dialog.SelectedPath);
						}
					}
				}
			}
			catch
			{
			}
		}

		//抽出結果フォルダを開く(非表示)
		private void buttonOutputRecFolder_Click(object sender, RoutedEventArgs e)
		{
		}
	}
}
