/*
 * Lists the PNG captures found anywhere under a "Captures" folder beneath
 * GlobalMethod.CYTETECAppPathForPresen, and returns the ones the user picks. getData rebuilds
 * ImageFiles, binds it as DataContext and refreshes the list's default view. The delete and
 * refresh menu items call getData again, so the list reflects disk changes. The filter handler
 * hides files whose last write date matches none of the calendar's selected days. Insert re-checks
 * each selected file on disk and joins their full paths into SelectImages before closing with a
 * true DialogResult.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Dorlania.CYTETEC.PrintCreator.PrintControls
{
    public partial class ImageSelector : BaseWindow
    {
        /// <summary>
        /// Upper limit on how many images a single insert may return; checked in
        /// buttonInsert_Click.
        /// </summary>
        readonly int maxImageCnt = 20;
        /// <summary>
        /// Full paths, each followed by ";", ordered oldest first, e.g. "x.png;y.png;". It is reset
        /// at the start of every insert attempt and stays empty when an attempt aborts.
        /// </summary>
        private string selectImages;

        /// <summary>
        /// 選択された画像のパス
        /// </summary>
        public string SelectImages { get { return selectImages; } }

        /// <summary>
        /// Null when the base path is null, the folder is missing or it holds no PNGs. Each getData
        /// call replaces the collection rather than editing it.
        /// </summary>
        public ObservableCollection<FileInfo> ImageFiles { get; private set; }

        public ImageSelector()
        {
            this.InitializeComponent();

            this.getData();
        }

        private void getData()
        {
            // Cleared first so that a failed lookup leaves an empty list instead of the previous
            // one.
            this.ImageFiles = null;

            string capturePath = GlobalMethod.CYTETECAppPathForPresen;

            if (capturePath != null)
            {
                DirectoryInfo captureDirectory = new DirectoryInfo(Path.Combine(capturePath, "Captures"));

                if (captureDirectory != null && captureDirectory.Exists)
                {
                    // AllDirectories makes this include PNGs in nested subfolders.
                    FileInfo[] pngfiles = captureDirectory.GetFiles("*.png", SearchOption.AllDirectories);

                    if (pngfiles != null && pngfiles.Count() > 0)
                    {
                        this.ImageFiles = new ObservableCollection<FileInfo>(pngfiles);
                    }
                }
            }

            // This is assigned even when null, so the list empties when no captures are found.
            this.DataContext = this.ImageFiles;
            // Re-runs the date filter against the newly bound items.
            this.Refresh(); 
        }

        /// <summary>
        /// 挿入ボタンイベント
        /// </summary>
        private void buttonInsert_Click(object sender, RoutedEventArgs e)
        {
            if (this.listViewContent.SelectedItems == null
                || this.listViewContent.SelectedItems.Count < 1)
            {
                MessageBoxEx.Show("画像を選択してください。", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            if (this.listViewContent.SelectedItems.Count > this.maxImageCnt)
            {
                MessageBoxEx.Show(string.Format("一度に挿入できる画像は{0}個までです。", this.maxImageCnt), MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // 存在チェック
            List<FileInfo> lf = new List<FileInfo>();
            this.selectImages = string.Empty;

            foreach (FileInfo fi in this.listViewContent.SelectedItems)
            {
                // FileInfo caches its state from when the list was loaded, so Refresh is needed
                // for Exists to see files removed since then.
                fi.Refresh();

                if (fi.Exists)
                {
                    lf.Add(fi);
                }
                else
                {
                    // A single missing file aborts the whole insert and leaves the dialog open;
                    // the user must reload the list and select again.
                    MessageBoxEx.Show("削除済みのファイルが含まれているため中断します。\n「更新」ボタンをクリックしてから再度実行してください。",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    this.selectImages = string.Empty;
                    return;
                }
            }

            // 日付で並び替え
            lf = lf.OrderBy(a => a.LastWriteTime).ToList();

            foreach (FileInfo fi in lf)
            {
                if (fi.Exists)
                {
                    // With two files this builds "x.png;y.png;", keeping the trailing separator
                    // after the last path.
                    this.selectImages += fi.FullName;
                    this.selectImages += ";";
                }
            }

            // Ends ShowDialog with true; the caller then reads SelectImages.
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// キャンセルボタンイベント
        /// </summary>
        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// ヘルプボタンイベント
        /// </summary>
        private void buttonHelp_Click(object sender, RoutedEventArgs e)
        {
            Help.ShowHelp("0801");
        }

        /// <summary>
        /// コンテキストメニューイベント(削除ボタン)
        /// </summary>
        private void menuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            if (this.listViewContent.SelectedItems == null
                || this.listViewContent.SelectedItems.Count < 1)
            {
                MessageBoxEx.Show("削除する画像を選択してください。", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            if(MessageBoxEx.Show("この操作は取り消せません。\n選択した画像を削除してもよろしいですか。"
                , MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
            {
                return;
            }

            string message = "";

            // Each file is tried separately, so one failure does not stop the rest. Files that are
            // already gone are skipped without an error.
            foreach (FileInfo fi in this.listViewContent.SelectedItems)
            {
                try
                {
                    fi.Refresh();

                    if (fi.Exists)
                    {
                        fi.Delete();
                    }
                }                
                catch (Exception ex)
                {
                    // Collects one "name : reason" line per failed file so they can all be shown
                    // in a single message.
                    message += string.Format("{0} : {1}\n", fi.Name, ex.Message);
                }
            }

            if (!string.IsNullOrEmpty(message))
            {
                MessageBoxEx.Show(string.Format("以下のファイルは削除できませんでした。\n\n{0}", message),
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            // Reloads from disk so deleted files disappear and any external changes appear.
            this.getData();
        }

        /// <summary>
        /// コンテキストメニューイベント(コピーボタン)
        /// </summary>
        private void menuItemCopy_Click(object sender, RoutedEventArgs e)
        {
            if (this.listViewContent.SelectedItems == null
                || this.listViewContent.SelectedItems.Count < 1)
            {
                MessageBoxEx.Show("コピーする画像を選択してください。", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // 存在チェック
            System.Collections.Specialized.StringCollection filePaths = new System.Collections.Specialized.StringCollection();

            // Uses the same all-or-nothing existence check as insert, so nothing reaches the
            // clipboard if any file is missing.
            foreach (FileInfo fi in this.listViewContent.SelectedItems)
            {
                fi.Refresh();

                if (fi.Exists)
                {
                    filePaths.Add(fi.FullName);
                }
                else
                {
                    MessageBoxEx.Show("削除済みのファイルが含まれているため中断します。\n「更新」ボタンをクリックしてから再度実行してください。",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
            }

            // Puts the paths on the clipboard as a file drop list, so pasting in Explorer copies
            // the files themselves.
            Clipboard.SetFileDropList(filePaths);

            MessageBoxEx.Show("クリップボードにファイルをコピーしました。\nデスクトップなど、任意の場所に貼り付けてください。"
                , MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// コンテキストメニューイベント(すべて選択)
        /// </summary>
        private void menuItemSelectAll_Click(object sender, RoutedEventArgs e)
        {
            this.listViewContent.SelectAll();
            this.listViewContent.UpdateLayout();
            this.listViewContent.Focus();
        }

		/// <summary>
		/// コンテキストメニューイベント(選択解除)
		/// </summary>
		private void menuItemSelectClear_Click(object sender, RoutedEventArgs e)
		{
			this.listViewContent.UnselectAll();
			this.listViewContent.UpdateLayout();
			this.listViewContent.Focus();
		}

		/// <summary>
		/// コンテキストメニューイベント(プレゼン実行)
		/// </summary>
		private void buttonPresen_Click(object sender, RoutedEventArgs e)
		{
			// Starts the presentation program found under the CYTETEC root path; nothing waits for
			// it to exit.
			System.Diagnostics.Process.Start(
                System.IO.Path.Combine(GlobalMethod.CYTETECRootPath, "System\\Presen\\cytetec_presen.exe")
            );
		}


		/// <summary>
		/// コンテキストメニューイベント(更新)
		/// </summary>
		private void menuItemRefresh_Click(object sender, RoutedEventArgs e)
        {
            this.getData();
        }

        /// <summary>
        /// リストフィルター
        /// </summary>
        private void CollectionViewSource_Filter(object sender, FilterEventArgs e)
        {
            // Only the date parts are compared, so a file written at 14:30 on a selected day is
            // accepted. Any one matching day is enough.
            FileInfo fileInfo = e.Item as FileInfo;
            if (fileInfo != null && this.calendarFillter.SelectedDates != null && this.calendarFillter.SelectedDates.Count > 0)
            {
                foreach(DateTime date in this.calendarFillter.SelectedDates)
                {
                    if (date.Date == fileInfo.LastWriteTime.Date)
                    {
                        e.Accepted = true;
                        return;
                    }                    
                }
            }

            // No selected days means every item is shown; otherwise reaching this point means no
            // day matched.
            if (this.calendarFillter.SelectedDates == null || this.calendarFillter.SelectedDates.Count == 0)
            {
                e.Accepted = true;
                return;
            }
            e.Accepted = false;
        }

        /// <summary>
        /// クリアボタンイベント
        /// </summary>
        private void buttonClearSearch_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the calendar's selection raises its SelectedDatesChanged event, which
            // resets the label and refreshes the filter.
            this.calendarFillter.SelectedDates.Clear();
            this.UpdateLayout();
        }

        /// <summary>
        /// カレンダー選択日変更イベント
        /// </summary>
        private void calendarFillter_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            // A single day shows as "yyyy/MM/dd". Several days show as earliest " ～ " latest, even
            // if the days between them were not selected.
            string partDate = "";
            var dates = this.calendarFillter.SelectedDates;

            if (dates != null && dates.Count > 0)
            {
                var orderDates = dates.OrderBy(a => a.Date);
                partDate = orderDates.First().Date.ToString("yyyy/MM/dd");
                if (orderDates.Count() > 1)
                {
                    partDate += " ～ ";
                    partDate += orderDates.Last().Date.ToString("yyyy/MM/dd");
                }
            }

            this.textBlockDate.Text = partDate;
            // Closes the popup after each selection change and re-applies the filter.
            this.popupCalendar.IsOpen = false;
            this.Refresh();
        }

        /// <summary>
        /// 再表示
        /// </summary>
        private void Refresh()
        {
            // With a null ItemsSource there is no view to refresh and nothing happens.
            ICollectionView view = CollectionViewSource.GetDefaultView(this.listViewContent.ItemsSource);
            if (view != null)
            {
                view.Refresh();
            }
        }

        /// <summary>
        /// 検索エリア クリックイベント
        /// </summary>
        private void borderSearchArea_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.popupCalendar.IsOpen = true;
        }
    }
}
