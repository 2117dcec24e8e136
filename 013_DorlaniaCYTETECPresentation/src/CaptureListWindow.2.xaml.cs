/*
 * Shows the PNG images of a capture folder as checkable thumbnails in a ListBox, capped at 20, and
 * lets the user toggle them with Space, delete them or export them. The nested ImageFolderInfo
 * scans a folder once when it is built. The window then keeps that path list in step with the
 * ListBox: RemoveImages deletes through ImageFolderInfo and drops the matching items, and
 * AddImageList appends to both. Copy and Remove act only on paths that are already in the scanned
 * list. On load, the hint text and the button visibility depend on the executable path in
 * RecommendedButtons, on InstallCheck, and on whether any recommended images exist.
 */
using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Common.Check;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace Dorlania.CYTETEC.Presentation
{
	/// <summary>
	/// CaptureListWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class CaptureListWindow : Window
	{
		/// <summary>
		/// Holds one folder path and the image paths found when it was built. If the folder does
		/// not exist, both FolderPath and ImageFilePathList are null, so callers test FolderPath
		/// before using the list.
		/// </summary>
		public class ImageFolderInfo
		{
			/// <summary>
			/// Filled once by GetImageFiles. After that it changes only through Remove and through
			/// Add calls made by the window.
			/// </summary>
			public List<string> ImageFilePathList;

			public string FolderPath
			{
				get;
				private set;
			}

			/// <summary>
			/// When IsDateCheckOnly is true, the name-suffix test is skipped and every PNG counts.
			/// When it is false, only PNG names ending in C or S count.
			/// </summary>
			public ImageFolderInfo(string FolderPath_, bool IsDateCheckOnly)
			{
				if (Directory.Exists(FolderPath_))
				{
					this.FolderPath = FolderPath_;
					this.ImageFilePathList = this.GetImageFiles(IsDateCheckOnly);
				}
				else
				{
					this.FolderPath = null;
					this.ImageFilePathList = null;
				}
			}

			private List<string> GetImageFiles(bool IsDateCheckOnly)
			{
				List<string> list;
				// The files are sorted by last write time, oldest first, before filtering, so the
				// later cut to 20 keeps the oldest twenty matches.
				IEnumerable<string> source = Directory.GetFiles(this.FolderPath).OrderBy((string f) => File.GetLastWriteTime(f)).Where(delegate(string f)
				{
					bool result;
					// ToLower makes the extension test case-insensitive. With IsDateCheckOnly
					// false, "a1C.png" and "a1S.PNG" pass, while "a1X.png" and "a1C.jpg" fail.
					if (Path.GetExtension(f).ToLower() == ".png" && (IsDateCheckOnly || Path.GetFileNameWithoutExtension(f)[Path.GetFileNameWithoutExtension(f).Length - 1] == 'C' || Path.GetFileNameWithoutExtension(f)[Path.GetFileNameWithoutExtension(f).Length - 1] == 'S'))
					{
						result = true;
					}
					else
					{
						result = false;
					}
					return result;
				});
				// An empty result gives a new empty list, not null, so an existing folder always
				// yields a usable list.
				if (source != null && source.Count<string>() > 0)
				{
					list = new List<string>(source);
					// Removes from the end down to index 20. For example, 23 matches lose indexes
					// 22, 21 and 20, which leaves indexes 0 to 19.
					if (list.Count<string>() > 20)
					{
						int num = list.Count<string>();
						for (int i = num - 1; i >= 20; i--)
						{
							list.RemoveAt(i);
						}
					}
				}
				else
				{
					list = new List<string>();
				}
				return list;
			}

			/// <summary>
			/// Deletes a path from disk only if it is in the list, and removes it from the list
			/// first. Unknown paths are ignored. An exception from File.Delete is not caught here.
			/// </summary>
			public void Remove(List<string> PathList)
			{
				foreach (string path in PathList)
				{
					if (this.ImageFilePathList.Contains(path))
					{
						this.ImageFilePathList.Remove(path);
						File.Delete(path);
					}
				}
			}

			/// <summary>
			/// Copies each listed path into DestDirPath under its own file name and overwrites any
			/// existing file. Each exception adds one to ErrorCount and the loop goes on.
			/// </summary>
			public void Copy(List<string> PathList, string DestDirPath, out int ErrorCount)
			{
				string destFileName = string.Empty;
				ErrorCount = 0;
				foreach (string path in PathList)
				{
					try
					{
						if (this.ImageFilePathList.Contains(path))
						{
							destFileName = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, new string[]
							{
								DestDirPath,
								System.IO.Path.GetFileName(path)
							});
							File.Copy(path, destFileName, true);
						}
					}
					catch
					{
						ErrorCount++;
					}
				}
			}
		}

		public const string WorkSheetZipFileName = "WorkSheetHtml.zip";

		private CaptureListWindow.ImageFolderInfo captureImageFolderInfo;

		public CaptureListWindow.ImageFolderInfo recommendFolderInfo;

		public static string LastExportFolderPath;

		public ListBox ImageList;

		/// <summary>
		/// The capture folder is scanned with the suffix filter and the recommend folder with the
		/// PNG-only filter. If the capture folder is missing, the window is closed and ImageList
		/// stays null.
		/// </summary>
		public CaptureListWindow(string CaptureImageFolderPath, string RecommendImageFolderPath, Window OpenOwnerWindow, bool IsRecommendOpen = false)
		{
			this.InitializeComponent();
			this.captureImageFolderInfo = new CaptureListWindow.ImageFolderInfo(CaptureImageFolderPath, false);
			this.recommendFolderInfo = new CaptureListWindow.ImageFolderInfo(RecommendImageFolderPath, true);
			if (this.captureImageFolderInfo.FolderPath != null)
			{
				this.ImageList = new ListBox();
				this.ImageList.Style = (base.FindResource("ThumbnailCheckBoxStyle") as Style);
				this.ImageList.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				this.ImageList.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				this.ImageList.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.ImageList_PreviewKeyDown);
				foreach (string current in this.captureImageFolderInfo.ImageFilePathList)
				{
					// string.Format with "{0}" yields the same path text.
					this.ImageList.Items.Add(new UCCheckImage(this, string.Format("{0}", current)));
				}
				if (this.ImageList.Items.Count > 0)
				{
					// Selecting the first item gives the Space key a target straight away.
					this.ImageList.SelectedIndex = 0;
				}
				this.MainWrapPanel.Children.Add(this.ImageList);
				if (this.recommendFolderInfo.FolderPath != null && IsRecommendOpen)
				{
					// The recommended window opens only after the first render, and only when the
					// recommend folder exists and IsRecommendOpen is true.
					base.ContentRendered += new EventHandler(this.CaptureListWindow_ContentRendered);
				}
				if (OpenOwnerWindow != null)
				{
					base.Owner = OpenOwnerWindow;
				}
			}
			else
			{
				base.Close();
			}
		}

		/// <summary>
		/// Space flips the check on the selected thumbnail. When nothing is selected, SelectedIndex
		/// is -1, the indexer throws, and the empty catch absorbs it.
		/// </summary>
		private void ImageList_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == System.Windows.Input.Key.Space)
			{
				try
				{
					ListBox listBox = sender as ListBox;
					if (listBox != null)
					{
						int selectedIndex = listBox.SelectedIndex;
						UCCheckImage uCCheckImage = listBox.Items[selectedIndex] as UCCheckImage;
						uCCheckImage.CheckBoxImage.IsChecked = !uCCheckImage.CheckBoxImage.IsChecked;
					}
				}
				catch
				{
				}
			}
		}

		private void CaptureListWindow_ContentRendered(object sender, EventArgs e)
		{
			RecommendedImagesWindow recommendedImagesWindow = new RecommendedImagesWindow(this);
			// On success the window is shown modally, which blocks until it closes. Otherwise an
			// error is shown and the window is closed without ever being displayed.
			if (recommendedImagesWindow.IsInitSuccess)
			{
				recommendedImagesWindow.ShowDialog();
				return;
			}
			MessageBoxEx.Show(Window.GetWindow(this), "おすすめ画像が取得できませんでした。", MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
			recommendedImagesWindow.Close();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// With no executable path, the start button is hidden and a red notice is shown.
			// Otherwise the instructions are blue or green, depending on InstallCheck.
			if (string.IsNullOrEmpty(this.RecommendedButtons.cytetecPrintExePath))
			{
				this.RecommendedButtons.buttonStartCYTETEC.Visibility = Visibility.Hidden;
				this.textBlockInsertMethod.Text = "※現在、プリント作成システムがインストールされていません。";
				this.textBlockInsertMethod.Foreground = System.Windows.Media.Brushes.Red;
			}
			else
			{
				this.RecommendedButtons.buttonStartCYTETEC.Visibility = Visibility.Visible;
				if (InstallCheck.IsWorksheetTabShowingInPrintCreator())
				{
					this.textBlockInsertMethod.Text = "※画像の取り込み方法…プリント作成システムを起動後、問題の編集に入り、リボンメニュー左上方のワークシートタブにある「キャプチャ画像」ボタンを押下してください。";
					this.textBlockInsertMethod.Foreground = System.Windows.Media.Brushes.Blue;
				}
				else
				{
					this.textBlockInsertMethod.Text = "※画像の取り込み方法…画像をエクスポート後、プリント作成システムを起動し、問題の編集に入り、リボンメニュー上方の図形タブにある「画像」ボタンを押下してください。";
					this.textBlockInsertMethod.Foreground = System.Windows.Media.Brushes.ForestGreen;
				}
			}
			// The recommended button is hidden when the recommend folder was missing (list null)
			// or held no PNGs.
			if (this.recommendFolderInfo.ImageFilePathList == null || this.recommendFolderInfo.ImageFilePathList.Count <= 0)
			{
				this.RecommendedButtons.buttonRecommended.Visibility = Visibility.Hidden;
			}
			foreach (object current in this.RecommendedButtons.BackPanel.Children)
			{
				// ActualWidth is the laid-out width, so any button narrower than 100 units is
				// widened to 100.
				if (current is Button && (current as Button).ActualWidth < 100.0)
				{
					(current as Button).Width = 100.0;
				}
			}
			this.RecommendedButtons.buttonClose.Focus();
		}

		/// <summary>
		/// Clears each thumbnail's image source before emptying the list and taking it off the
		/// panel.
		/// </summary>
		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			for (int i = this.ImageList.Items.Count - 1; i >= 0; i--)
			{
				UCCheckImage uCCheckImage = this.ImageList.Items[i] as UCCheckImage;
				uCCheckImage.img.Source = null;
			}
			this.ImageList.Items.Clear();
			this.MainWrapPanel.Children.Remove(this.ImageList);
		}

		/// <summary>
		/// Returns true only for a non-empty list that the user confirmed with OK. Files are
		/// deleted first, then matching items are removed from the back so the remaining indexes
		/// stay valid.
		/// </summary>
		public bool RemoveImages(List<string> PathList)
		{
			bool result = false;
			if (PathList != null && PathList.Count > 0 && MessageBoxEx.Show(this, "選択中の画像を削除します。よろしいですか。" + System.Environment.NewLine + "(削除すると元に戻せません。)", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "") == MessageBoxResult.OK)
			{
				int count = this.ImageList.Items.Count;
				this.captureImageFolderInfo.Remove(PathList);
				for (int i = count - 1; i >= 0; i--)
				{
					UCCheckImage uCCheckImage = this.ImageList.Items[i] as UCCheckImage;
					if (PathList.Contains(uCCheckImage.imagePath))
					{
						uCCheckImage.img.Source = null;
						this.ImageList.Items.RemoveAt(i);
					}
				}
				this.MainWrapPanel.UpdateLayout();
				base.UpdateLayout();
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Returns the PathList count minus failures. For example, 5 paths with 2 failed copies
		/// return 3. It returns 0, after a message, when the destination is missing, and also
		/// returns 0 when PathList is null.
		/// </summary>
		public int CopyImages(List<string> PathList, string DestDirPath)
		{
			int num = 0;
			if (PathList != null)
			{
				if (Directory.Exists(DestDirPath))
				{
					int num2;
					this.captureImageFolderInfo.Copy(PathList, DestDirPath, out num2);
					if (num2 > 0)
					{
						MessageBoxEx.Show(null, string.Format("エクスポートできないファイルが{0}個ありました。", num2), MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
					}
					num = PathList.Count<string>() - num2;
				}
				else
				{
					MessageBoxEx.Show(null, "出力先のフォルダが見つかりませんでした。", MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
				}
			}
			return num;
		}

		/// <summary>
		/// Adding to both the ListBox and the folder info lets Remove and Copy accept the new path.
		/// A path to a file that does not exist is ignored.
		/// </summary>
		public void AddImageList(string ImagePath)
		{
			if (File.Exists(ImagePath))
			{
				this.ImageList.Items.Add(new UCCheckImage(this, string.Format("{0}", ImagePath)));
				this.captureImageFolderInfo.ImageFilePathList.Add(ImagePath);
			}
		}

		public bool IsOverMaxImageCount()
		{
			// 20 matches the cap that GetImageFiles applies when scanning.
			return this.ImageList.Items.Count >= 20;
		}

		/// <summary>
		/// Only disables the buttons when the count is zero. Turning them back on is left to the
		/// ChangeState methods.
		/// </summary>
		public bool IsImageCountZero()
		{
			bool flag = this.ImageList.Items.Count == 0;
			if (flag)
			{
				this.RecommendedButtons.buttonRemove.IsEnabled = false;
				this.RecommendedButtons.buttonExport.IsEnabled = false;
			}
			return flag;
		}

		public void ChangeStateRemoveButton(bool IsEnable = true)
		{
			this.RecommendedButtons.buttonRemove.IsEnabled = IsEnable;
		}

		public void ChangeStateExportButton(bool IsEnable = true)
		{
			this.RecommendedButtons.buttonExport.IsEnabled = IsEnable;
		}

		public List<string> GetImageFileNameList()
		{
			List<string> list = new List<string>();
			// Walks from the last item to the first, so names come out in reverse display order:
			// items a, b, c give c, b, a.
			for (int i = this.ImageList.Items.Count - 1; i >= 0; i--)
			{
				UCCheckImage uCCheckImage = this.ImageList.Items[i] as UCCheckImage;
				list.Add(System.IO.Path.GetFileName(uCCheckImage.imagePath));
			}
			return list;
		}

		public int GetCheckedImageCount()
		{
			int num = 0;
			for (int i = this.ImageList.Items.Count - 1; i >= 0; i--)
			{
				UCCheckImage uCCheckImage = this.ImageList.Items[i] as UCCheckImage;
				bool? isChecked = uCCheckImage.CheckBoxImage.IsChecked;
				// A null (indeterminate) check state is not counted.
				if (isChecked.GetValueOrDefault() && isChecked.HasValue)
				{
					num++;
				}
			}
			return num;
		}

		public void UncheckAllEmage()
		{
			for (int i = this.ImageList.Items.Count - 1; i >= 0; i--)
			{
				UCCheckImage uCCheckImage = this.ImageList.Items[i] as UCCheckImage;
				uCCheckImage.CheckBoxImage.IsChecked = new bool?(false);
			}
		}

		/// <summary>
		/// Yields null when the recommend folder did not exist at construction.
		/// </summary>
		public List<string> GetRecommendImageFilePathList()
		{
			List<string> result;
			try
			{
				result = this.recommendFolderInfo.ImageFilePathList;
				return result;
			}
			catch
			{
			}
			result = null;
			return result;
		}

		/// <summary>
		/// Yields null when the capture folder did not exist, because FolderPath was left null.
		/// </summary>
		public string GetCaptureFolderPath()
		{
			string result;
			try
			{
				result = this.captureImageFolderInfo.FolderPath;
				return result;
			}
			catch
			{
			}
			result = null;
			return result;
		}
	}
}
