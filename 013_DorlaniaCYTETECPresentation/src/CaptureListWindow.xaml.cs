/*
 * Presents up to 20 capture PNGs as checkable thumbnails and lets the user check them with Space,
 * delete the checked files, export them to another folder, or add new captures. The nested
 * ImageFolderInfo lists a folder's images once, at construction. The window's methods then keep
 * the ListBox items and that path list in agreement, so deletion and copying accept only paths
 * that were scanned or added. A second ImageFolderInfo reads the recommend folder and controls
 * whether the recommended button shows and whether the recommended window opens after the first
 * render. Window_Loaded picks the import instructions from the executable path and from
 * InstallCheck.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Dorlania.CYTETEC.Presentation.Common.Check;
using Dorlania.CYTETEC.Presentation.Classes;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// CaptureListWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class CaptureListWindow : Window
    {
        public const string WorkSheetZipFileName = "WorkSheetHtml.zip";

        /// <summary>
        /// Scanned with the C/S name filter. ImageList is built from it, and RemoveImages,
        /// CopyImages and AddImageList all go through it.
        /// </summary>
        private CaptureListWindow.ImageFolderInfo captureImageFolderInfo;
        /// <summary>
        /// Scanned without the name filter, so any PNG in the recommend folder counts.
        /// </summary>
        public CaptureListWindow.ImageFolderInfo recommendFolderInfo;
        public static string LastExportFolderPath = null;
        public ListBox ImageList;

        /// <summary>
        /// If the capture folder is missing, Close runs straight away and none of the list setup
        /// happens, which leaves ImageList null.
        /// </summary>
        public CaptureListWindow(string CaptureImageFolderPath, string RecommendImageFolderPath, Window OpenOwnerWindow, bool IsRecommendOpen = false)
        {
            InitializeComponent();

            this.captureImageFolderInfo = new CaptureListWindow.ImageFolderInfo(CaptureImageFolderPath, false);
            this.recommendFolderInfo = new CaptureListWindow.ImageFolderInfo(RecommendImageFolderPath, true);
            if (this.captureImageFolderInfo.FolderPath != null)
            {
                ImageList = new ListBox();
                ImageList.Style = FindResource("ThumbnailCheckBoxStyle") as System.Windows.Style;
                ImageList.HorizontalAlignment = HorizontalAlignment.Stretch ;
                ImageList.VerticalAlignment = VerticalAlignment.Stretch;
                // PreviewKeyDown runs before the ListBox handles the key itself, so Space reaches
                // the toggle handler.
                ImageList.PreviewKeyDown += ImageList_PreviewKeyDown;

                foreach (string FilePath in this.captureImageFolderInfo.ImageFilePathList)
                {
                    // One UCCheckImage per path, in scan order: oldest write time first.
                    ImageList.Items.Add(new UCCheckImage(this, string.Format("{0}", FilePath)));
                }
                if (ImageList.Items.Count > 0)
                {
                    ImageList.SelectedIndex = 0;
                }
                MainWrapPanel.Children.Add(ImageList);

                if (this.recommendFolderInfo.FolderPath != null && IsRecommendOpen)
                {
                    // Waiting for ContentRendered means this window is visible before the
                    // recommended dialog opens on top of it.
                    this.ContentRendered += CaptureListWindow_ContentRendered;
                }

                // Owner is set only when a window is given. Without one, this window has no owner.
                if (OpenOwnerWindow != null) { this.Owner = OpenOwnerWindow; }
            }
            else
            {
                this.Close(); 
            }
        }

        /// <summary>
        /// Toggles the checkbox of the selected thumbnail. Any exception is swallowed, including
        /// the out-of-range index that occurs when SelectedIndex is -1.
        /// </summary>
        private void ImageList_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
            {
                try
                {
                    ListBox lb = sender as ListBox;
                    if (lb != null)
                    {
                        int i = lb.SelectedIndex;
                        UCCheckImage uci = lb.Items[i] as UCCheckImage;
                        // Negating a null bool? gives null, so an indeterminate box stays
                        // indeterminate.
                        uci.CheckBoxImage.IsChecked = !uci.CheckBoxImage.IsChecked;
                    }
                }
                catch { }
            }
        }
        private void CaptureListWindow_ContentRendered(object sender, EventArgs e)
        {
            RecommendedImagesWindow recommendWindow = new RecommendedImagesWindow(this);
            // IsInitSuccess decides between showing the window modally and reporting an error. In
            // the error case the window is closed without being shown.
            if (recommendWindow.IsInitSuccess)
            {
                recommendWindow.ShowDialog();
            }
            else
            {
                MessageBoxEx.Show(Window.GetWindow(this), "おすすめ画像が取得できませんでした。",
                                MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.Cancel);
                recommendWindow.Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // An empty or null path hides the start button and shows a red not-installed notice.
            if (string.IsNullOrEmpty(RecommendedButtons.cytetecPrintExePath))
            {
                RecommendedButtons.buttonStartCYTETEC.Visibility = Visibility.Hidden;
                textBlockInsertMethod.Text = "※現在、プリント作成システムがインストールされていません。";
                textBlockInsertMethod.Foreground = System.Windows.Media.Brushes.Red;
            }
            else
            {
                RecommendedButtons.buttonStartCYTETEC.Visibility = Visibility.Visible;
                // When InstallCheck reports the worksheet tab, the blue text is used; otherwise
                // the green export-first text is used.
                if (InstallCheck.IsWorksheetTabShowingInPrintCreator())
                {
                    textBlockInsertMethod.Text = "※画像の取り込み方法…プリント作成システムを起動後、問題の編集に入り、リボンメニュー左上方のワークシートタブにある「キャプチャ画像」ボタンを押下してください。";
                    textBlockInsertMethod.Foreground = System.Windows.Media.Brushes.Blue;
                }
                else
                {
                    textBlockInsertMethod.Text = "※画像の取り込み方法…画像をエクスポート後、プリント作成システムを起動し、問題の編集に入り、リボンメニュー上方の図形タブにある「画像」ボタンを押下してください。";
                    textBlockInsertMethod.Foreground = System.Windows.Media.Brushes.ForestGreen;
                }
            }

            // Null means the recommend folder was missing and zero means it held no PNGs. Either
            // way the recommended button is hidden.
            if (recommendFolderInfo.ImageFilePathList == null || recommendFolderInfo.ImageFilePathList.Count <= 0)
            {
                RecommendedButtons.buttonRecommended.Visibility = Visibility.Hidden;
            }

            //コンテンツのボタンが短かったら見栄えが悪いので.....
            foreach (var child in RecommendedButtons.BackPanel.Children)
            {
                // ActualWidth holds the measured width at this point. For example, a button laid
                // out at 80 gets Width 100, while one at 120 is left alone.
                if (child is Button && (child as Button).ActualWidth < 100)
                {
                    (child as Button).Width = 100;
                }
            }

            // Gives Close the initial keyboard focus.
            RecommendedButtons.buttonClose.Focus();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // ImageList is null when the constructor closed the window because the capture folder
            // was missing, and this guard stops the loop from using it.
            if (ImageList == null) { return; }
            for (int i = ImageList.Items.Count - 1; i >= 0; i--)
            {
                UCCheckImage uc = ImageList.Items[i] as UCCheckImage;
                // Drops each thumbnail's image source before the items are cleared and the ListBox
                // leaves the panel.
                uc.img.Source = null;
            }
            ImageList.Items.Clear();
            MainWrapPanel.Children.Remove(ImageList);
        }

        /// <summary>
        /// Deletes the chosen files only after the user confirms with OK, and reports whether
        /// anything was attempted. A null or empty list, or Cancel, returns false without touching
        /// disk.
        /// </summary>
        public bool RemoveImages(List<string> PathList)
        {
            bool IsRemoved = false;
            if (PathList != null && PathList.Count > 0)
            {
                if (MessageBoxEx.Show(this, "選択中の画像を削除します。よろしいですか。" + Environment.NewLine + "(削除すると元に戻せません。)",
                                        MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.Cancel) == MessageBoxResult.OK)
                {
                    int k = ImageList.Items.Count;
                    // Files go first, through the folder info, which deletes only paths it already
                    // lists. The ListBox is pruned afterwards.
                    this.captureImageFolderInfo.Remove(PathList);
                    // Walking back from the last index keeps earlier indexes valid while items are
                    // removed.
                    for (int i = k - 1; i >= 0; i--)
                    {
                        UCCheckImage uc = ImageList.Items[i] as UCCheckImage;
                        if (PathList.Contains(uc.imagePath))
                        {
                            uc.img.Source = null;
                            ImageList.Items.RemoveAt(i);
                        }
                    }
                    // Refreshes layout so the panel reflows after the removed thumbnails are gone.
                    MainWrapPanel.UpdateLayout();
                    this.UpdateLayout();
                    IsRemoved = true;
                }
            }
            return IsRemoved;
        }
        /// <summary>
        /// Copies the chosen files into DestDirPath and returns how many were taken as exported:
        /// the PathList count minus failed copies. For example, 4 paths with 1 failure return 3
        /// after a warning listing 1 failure.
        /// </summary>
        public int CopyImages(List<string> PathList, string DestDirPath)
        {
            int CaptureFileCount = 0;
            if (PathList != null)
            {
                // A missing destination shows an error and returns 0 without copying.
                if (Directory.Exists(DestDirPath))
                {
                    int cnt = 0;
                    this.captureImageFolderInfo.Copy(PathList, DestDirPath, out cnt);
                    if (cnt > 0)
                    {
                        MessageBoxEx.Show(null, string.Format("エクスポートできないファイルが{0}個ありました。", cnt),
                                        MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
                    }
                    CaptureFileCount = PathList.Count() - cnt;
                }
                else
                {
                    MessageBoxEx.Show(null, "出力先のフォルダが見つかりませんでした。", 
                                    MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.Cancel);
                }
            }
            return CaptureFileCount;
        }
        /// <summary>
        /// Keeps the ListBox and the folder info in step, so a new capture can later be deleted or
        /// exported. A path to a missing file is skipped.
        /// </summary>
        public void AddImageList(string ImagePath)
        {
            if (File.Exists(ImagePath))
            {
                ImageList.Items.Add(new UCCheckImage(this, string.Format("{0}", ImagePath)));
                this.captureImageFolderInfo.ImageFilePathList.Add(ImagePath);
            }
        }

        public bool IsOverMaxImageCount()
        {
            // True from 20 items upward, matching the 20-file cap in GetImageFiles.
            return ImageList.Items.Count >= 20;
        }
        /// <summary>
        /// Disables remove and export when the list is empty, but never enables them; the
        /// ChangeState methods do that.
        /// </summary>
        public bool IsImageCountZero()
        {
            bool IsZero = (ImageList.Items.Count == 0);
            if (IsZero)
            {
                RecommendedButtons.buttonRemove.IsEnabled = false;
                RecommendedButtons.buttonExport.IsEnabled = false;
            }
            return IsZero;
        }
        public void ChangeStateRemoveButton(bool IsEnable = true)
        {
            RecommendedButtons.buttonRemove.IsEnabled = IsEnable;
        }
        public void ChangeStateExportButton(bool IsEnable = true)
        {
            RecommendedButtons.buttonExport.IsEnabled = IsEnable;
        }

        /// <summary>
        /// Returns file names only, from last item to first: items x, y, z give z, y, x.
        /// </summary>
        public List<string> GetImageFileNameList()
        {
            List<string> l = new List<string>();
            for (int i = ImageList.Items.Count - 1; i >= 0; i--)
            {
                UCCheckImage uc = ImageList.Items[i] as UCCheckImage;
                l.Add(Path.GetFileName(uc.imagePath));
            }
            return l;
        }

        public int GetCheckedImageCount()
        {
            int k = 0;
            for (int i = ImageList.Items.Count - 1; i >= 0; i--)
            {
                UCCheckImage uc = ImageList.Items[i] as UCCheckImage;
                // Only an explicit true counts. Null and false do not.
                if (uc.CheckBoxImage.IsChecked == true)
                {
                    k++;
                }
            }
            return k;
        }
        /// <summary>
        /// Sets every thumbnail's check to false.
        /// </summary>
        public void UncheckAllEmage()
        {
            for (int i = ImageList.Items.Count - 1; i >= 0; i--)
            {
                UCCheckImage uc = ImageList.Items[i] as UCCheckImage;
                uc.CheckBoxImage.IsChecked = false;
            }
        }

        /// <summary>
        /// Returns the recommend path list, which is null when that folder was missing.
        /// </summary>
        public List<string> GetRecommendImageFilePathList()
        {
            try
            {
                return recommendFolderInfo.ImageFilePathList;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Returns null when the capture folder did not exist, because FolderPath was left null.
        /// </summary>
        public string GetCaptureFolderPath()
        {
            try
            {
                return captureImageFolderInfo.FolderPath;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Captures a folder path and its qualifying PNG paths at construction. A missing folder
        /// leaves both null.
        /// </summary>
        public class ImageFolderInfo
        {
            public string FolderPath
            {
                get;
                private set;
            }
            public List<string> ImageFilePathList;

            /// <summary>
            /// IsDateCheckOnly true accepts every PNG. False also requires the name, without its
            /// extension, to end in C or S.
            /// </summary>
            public ImageFolderInfo(string FolderPath_, bool IsDateCheckOnly)
            {
                if (Directory.Exists(FolderPath_))
                {
                    this.FolderPath = FolderPath_;
                    this.ImageFilePathList = GetImageFiles(IsDateCheckOnly);
                }
                else
                {
                    this.FolderPath = null;
                    this.ImageFilePathList = null;
                }
            }
            private List<string> GetImageFiles(bool IsDateCheckOnly)
            {
                List<string> ListImageFilePath;
                // GetFiles takes a snapshot of the folder. The sort by last write time puts the
                // oldest first, and the filter then keeps only qualifying PNGs.
                IEnumerable<string> FileNameList = Directory.GetFiles(FolderPath)
                                                    .OrderBy((f) => { return File.GetLastWriteTime(f); })
                                                    .Where((f) =>
                                                    {
                                                        // For example, with the name filter on, "shot2S.png"
                                                        // passes, while "shot2.png" and "shot2S.bmp" fail.
                                                        // The extension is lowered, so ".PNG" also passes.
                                                        return Path.GetExtension(f).ToLower() == ".png"
                                                                    && (IsDateCheckOnly || Path.GetFileNameWithoutExtension(f)[Path.GetFileNameWithoutExtension(f).Length - 1] == 'C'
                                                                            || Path.GetFileNameWithoutExtension(f)[Path.GetFileNameWithoutExtension(f).Length - 1] == 'S');
                                                    });

                // No match gives an empty list rather than null, so callers can enumerate it.
                if (FileNameList != null && FileNameList.Count() > 0)
                {
                    ListImageFilePath = new List<string>(FileNameList);
                    // Cuts anything past index 19. With 25 matches, indexes 24 down to 20 are
                    // removed, leaving the 20 oldest.
                    if (ListImageFilePath.Count() > 20)
                    {
                        int i = ListImageFilePath.Count();
                        for (int k = i - 1; k >= 20; k--)
                        {
                            ListImageFilePath.RemoveAt(k);
                        }
                    }
                }
                else
                {
                    ListImageFilePath = new List<string>();
                }
                return ListImageFilePath;
            }
            /// <summary>
            /// Drops each known path from the list and deletes the file. Paths not in the list are
            /// ignored. An exception from File.Delete reaches the caller.
            /// </summary>
            public void Remove(List<string> PathList)
            {
                foreach (string Path in PathList)
                {
                    if (this.ImageFilePathList.Contains(Path))
                    {
                        this.ImageFilePathList.Remove(Path);
                        File.Delete(Path);
                    }
                }
            }
            /// <summary>
            /// Copies each known path into DestDirPath with overwrite enabled. Each exception adds
            /// one to ErrorCount, and paths not in the list are skipped without error.
            /// </summary>
            public void Copy(List<string> PathList, string DestDirPath, out int ErrorCount)
            {
                string DestFilePath = string.Empty;
                ErrorCount = 0;
                foreach (string SrcFilePath in PathList)
                {
                    try
                    {
                        if (this.ImageFilePathList.Contains(SrcFilePath))
                        {
                            DestFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, DestDirPath, Path.GetFileName(SrcFilePath));
                            System.IO.File.Copy(SrcFilePath, DestFilePath, true);
                        }
                    }
                    catch
                    {
                        ErrorCount++;
                    }
                }
            }
        }
    }
}
