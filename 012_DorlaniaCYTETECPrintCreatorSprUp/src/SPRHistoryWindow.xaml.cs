/*
 * Shows the send history as a dialog, where the user can open or delete entries, show an entry's
 * QR code, or download its answers to a CSV file. An answer download runs in three stages.
 * SaveAnswersExecuted starts a ServiceStatusChecker. On status 200, wc1_DownloadStringCompleted
 * GETs the answers. wc2_DownloadStringCompleted passes them to saveAnswersCsv, which saves the CSV
 * and PUTs a download notice. IsAnswersDownloading is shared by all of these: it is set when a
 * download starts, cleared by showResultMessage or saveAnswersCsv, and tested by the CanExecute
 * handlers. Window size, state, answer folder and column layout are read from an XML settings file
 * in the constructor and written back on Closing.
 */
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using System.IO;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    /// <summary>
    /// SPRHistoryWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class SprHistoryWindow : BaseWindow
    {
        // 回答結果保存先のフォルダ
        private string answersDirectory;

        // ウインドウの ViewModel
        private SprHistoryWindowViewModel viewModel = new SprHistoryWindowViewModel();

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public SprHistoryWindow()
        {
            // コンポーネントを初期化します。
            InitializeComponent();
            // ロードイベントハンドラを登録します。
            Loaded += SprHistoryWindow_Loaded;
            // クローズイベントハンドラを登録します。
            Closing += SprHistoryWindow_Closing;
            // ViewModel を登録します。
            DataContext = viewModel;
            // 設定情報を読み込みます。
            loadSettings();
        }

        /// <summary>
        /// ビューがロードされるときのイベントを処理します。
        /// </summary>
        private void SprHistoryWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Gets the cell at row 0, column 0; for an empty grid this is null and nothing
            // happens. The cell is focused, then DataGrid's non-public HandleSelectionForCellInput
            // is called through reflection with the cell and three false flags, so the grid
            // selects that cell as well as focusing it.
            var cell = getDataGridCell(0, 0);
            if (cell != null)
            {
                FocusManager.SetFocusedElement(this, cell);
                typeof(DataGrid).GetMethod("HandleSelectionForCellInput", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(listView, new object[] { cell, false, false, false });
            }
        }

        /// <summary>
        /// ビューがクローズされるときのイベントを処理します。
        /// </summary>
        private void SprHistoryWindow_Closing(object sender, CancelEventArgs e)
        {
            // Runs on every close, whether through Cancel, Open or the title bar, so the layout is
            // saved each time.
            saveSettings();
        }

        /// <summary>
        /// 現在開いている PrinT のリストを取得または設定します。
        /// </summary>
        public List<string> OpenedPrinTPathList
        {
            // Reads and writes straight through to the view model; the window keeps no copy of the
            // list.
            get { return viewModel.OpenedPrinTPathList; }
            set { viewModel.OpenedPrinTPathList = value; }
        }

        /// <summary>
        /// 選択された PrinT のリストを取得します。
        /// </summary>
        public List<string> SelectedPrinTPathList { get; private set; }

        /// <summary>
        /// 回答結果の受信中かどうかを取得します。
        /// </summary>
        public bool IsAnswersDownloading { get; private set; }

        /// <summary>
        ///  QR コードを表示します。
        /// </summary>
        private void ShowQRCodeExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Expiry has one minute of grace. For an item expiring at 10:00:00, the code is still
            // shown at 10:00:59 and refused from 10:01:00 on.
            var item = listView.SelectedItem as SprHistoryItemViewModel;
            if (item == null) return;
            if (DateTime.Now >= item.ExpDatetime.AddMinutes(1))
            {
                MessageBox.Show(this, "受信期限を過ぎたため、QR コードを表示することはできません。",
                    Properties.Resources.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            string printId = item.PrintId;

            // A null print id returns without any message.
            if (printId == null) return;
            var dialog = new QRCodeWindow() { PrintId = printId, Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            dialog.ShowDialog();
        }

        /// <summary>
        ///  QR コードを表示できるかを判定します。
        /// </summary>
        private void CanShowQRCodeExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Needs exactly one selected row and no answer download in progress.
            e.CanExecute = listView.SelectedItems.Count == 1 && !IsAnswersDownloading;
        }

        /// <summary>
        ///  回答結果をダウンロードします。
        /// </summary>
        private void SaveAnswersExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var item = listView.SelectedItem as SprHistoryItemViewModel;
            if (item == null)
            {
                return;
            }

            // CanAnswer is checked before expiry, so an item that takes no answers gets that
            // message even if it has also expired.
            if (!item.CanAnswer)
            {
                MessageBox.Show(this, "送信時に「生徒からの回答の受付」を設定していないため、回答結果を受け取ることはできません。",
                    Properties.Resources.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (DateTime.Now >= item.ExpDatetime.AddMinutes(1))
            {
                MessageBox.Show(this, "受信期限を過ぎたため、回答結果を受け取ることはできません。",
                    Properties.Resources.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // The flag disables every command until it is cleared by showResultMessage, by
            // saveAnswersCsv, or by the StatusCode -1 branch in wc1_DownloadStringCompleted.
            IsAnswersDownloading = true;
            var wc = new ServiceStatusChecker(false, false);
            wc.CheckServiceStatusCompleted += wc1_DownloadStringCompleted;
            // wc1_DownloadStringCompleted later reads the print id back from e.UserState to build
            // the answers URL.
            wc.CheckServiceStatusAsync(item.PrintId);
            // Message is read as soon as the async call returns; a non-empty message is shown and
            // clears the download flag.
            if (!string.IsNullOrEmpty(wc.Message))
            {
                showResultMessage(wc.Message, true);
            }
        }


        /// <summary>
        /// 回答結果をダウンロードできるか判定します。
        /// </summary>
        private void CanSaveAnswersExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var item = listView.SelectedItem as SprHistoryItemViewModel;
            // The count test comes first, so item.CanAnswer is read only when exactly one row is
            // selected.
            e.CanExecute = listView.SelectedItems.Count == 1 && item.CanAnswer && !IsAnswersDownloading;
        }

        /// <summary>
        /// ダウンロードが完了していない回答結果を保存します。
        /// </summary>
        private void wc1_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // An error whose checker reports StatusCode -1 ends the download without a message.
            // Any other error is shown through showErrorMessage, which also clears the flag.
            if (e.Error != null)
            {
                var wc = sender as ServiceStatusChecker;
                if (wc != null && wc.StatusCode == -1)
                {
                    IsAnswersDownloading = false;
                    // The commands do not observe the flag, so WPF is asked to re-query CanExecute
                    // now; otherwise the buttons would stay disabled until the next requery.
                    CommandManager.InvalidateRequerySuggested();
                    return;
                }
                showErrorMessage(e.Error);
                return;
            }
            // On cancel, showResultMessage with false clears the flag without showing a box.
            if (e.Cancelled)
            {
                showResultMessage("回答結果の受信が中断されました。", false);
                return;
            }
            int serviceStatusCode = 0;
            try
            {
                // The reply is read as dynamic JSON. A status other than 200 shows
                // service_status_message with its newline codes replaced. If parsing throws,
                // serviceStatusCode stays 0 and the second request below is skipped.
                dynamic data = JsonConvert.DeserializeObject(e.Result);
                serviceStatusCode = data.service_status_code;

                // HTTP200:正常終了
                if (serviceStatusCode != 200)
                {
                    string msg = data.service_status_message;
                    showResultMessage(GlobalMethod.ReplaceNewlineCode(msg));
                }
            }

            // 通信中のエラーを捕捉
            catch (Exception error)
            {
                showErrorMessage(error);
            }

            // HTTP200:正常終了
            if (serviceStatusCode == 200)
            {
                // Second stage: a new WebClient GETs EndPointUrl + "/answers/" + printId, so id
                // "ABC" requests ".../answers/ABC". The id is passed as user state for
                // saveAnswersCsv. The flag stays set during this request.
                string printId = e.UserState as string;
                WebClient wc = new WebClient();
                try
                {
                    wc.Encoding = Encoding.UTF8;
                    wc.Headers.Add("Content-Type", "application/json");
                    wc.Headers.Add("x-api-key", GlobalMethod.ApiKey);
                    wc.DownloadStringCompleted += wc2_DownloadStringCompleted;
                    wc.DownloadStringAsync(new Uri(GlobalMethod.EndPointUrl + "/answers/" + printId), printId);
                }
                catch (Exception error)
                {
                    // Reached only if setting up the request throws. The client is disposed here;
                    // otherwise wc2_DownloadStringCompleted disposes it.
                    showErrorMessage(error);
                    wc.Dispose();
                }
            }
        }

        /// <summary>
        /// 回答結果のダウンロード完了時に呼ばれます。
        /// </summary>
        private void wc2_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // Handles error, cancel or success, then disposes the WebClient from
            // wc1_DownloadStringCompleted in all three cases.
            if (e.Error != null)
            {
                showErrorMessage(e.Error);
            }
            else if (e.Cancelled)
            {
                showResultMessage("回答結果の受信が中断されました。", false);
            }
            else
            {
                saveAnswersCsv(e);
            }
            ((WebClient)sender).Dispose();
        }

        /// <summary>
        /// 回答結果を保存する CSV ファイルを指定して保存します。
        /// </summary>
        /// <param name="e"></param>
        private void saveAnswersCsv(DownloadStringCompletedEventArgs e)
        {
            // Cleared first, so every early return below still leaves the commands enabled.
            IsAnswersDownloading = false;

            // If DialogResult already has a value, the dialog has been ended, and the downloaded
            // answers are dropped without a save dialog.
            if (DialogResult.HasValue) return;
            var csv = new CsvCreator();
            // A reply that cannot be loaded and a reply with no answers get different messages;
            // both end without a save dialog.
            if (!csv.LoadFromJson(e.Result))
            {
                showResultMessage("回答結果の受信に失敗しました。", true);
                return;
            }
            if (csv.IsEmpty)
            {
                showResultMessage("回答はまだありません。", true);
                return;
            }
            string printId = e.UserState as string;
            SaveFileDialog dialog = new SaveFileDialog();
            // Starts in the remembered answer folder if it still exists, otherwise in the user's
            // Personal folder.
            if (!string.IsNullOrEmpty(answersDirectory) && Directory.Exists(answersDirectory))
            {
                dialog.InitialDirectory = answersDirectory;
            }
            else
            {
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            dialog.Title = "回答結果の保存";
            // Suggests a name built from the print id, e.g. id "ABC" gives "回答結果 - ABC.csv".
            dialog.FileName = string.Format("回答結果 - {0}.csv", printId);
            dialog.Filter = "csv ファイル(*.csv)|*.csv";
            dialog.FilterIndex = 1;
            dialog.DefaultExt = ".csv";
            // If the user cancels the save dialog, nothing is written and the server is not
            // notified.
            if (!dialog.ShowDialog(this).GetValueOrDefault()) return;

            if (!csv.Save(dialog.FileName))
            {
                showResultMessage("回答結果の保存に失敗しました。", true);
                return;
            }
            // Remembered only after a successful save; saveSettings writes it to the settings file
            // on close.
            answersDirectory = Path.GetDirectoryName(dialog.FileName);

            // ダウンロード完了ステータスを送信
            try
            {
                // Sends a PUT with body {"print_id": id} to /prints/{id}/answerdownloads. The
                // completion handler only disposes the client, and any exception is swallowed, so
                // the save is reported as complete whatever happens to this notice.
                string data = JsonConvert.SerializeObject(new
                {
                    print_id = printId,
                });
                var wc = new WebClient();
                try
                {
                    wc.Encoding = Encoding.UTF8;
                    wc.Headers.Add("Content-Type", "application/json");
                    wc.Headers.Add("x-api-key", GlobalMethod.ApiKey);
                    wc.UploadStringCompleted += (o, ex) => { wc.Dispose(); };
                    wc.UploadStringAsync(new Uri(GlobalMethod.EndPointUrl + "/prints/" + printId + "/answerdownloads"), "PUT", data);
                }
                catch (Exception)
                {
                    wc.Dispose();
                }
            }
            catch (Exception)
            {
            }

            // Shown as soon as the upload has been started, not after it finishes.
            MessageBox.Show(this, "回答結果の保存が完了しました。",
                Properties.Resources.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        /// <summary>
        ///  プリントを開くを実行します。
        /// </summary>
        private void OpenPrintsExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Collects RealFilePath for each selected row in SelectedItems order. Setting
            // DialogResult to true closes the dialog, and the caller then reads
            // SelectedPrinTPathList.
            if (listView.SelectedItems.Count == 0) return;
            SelectedPrinTPathList = listView.SelectedItems.Cast<SprHistoryItemViewModel>().Select(item => item.RealFilePath).ToList();
            DialogResult = true;
        }

        /// <summary>
        ///  プリントを開くが実行できるかを判定します。
        /// </summary>
        private void CanOpenPrintsExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = listView.SelectedItems.Count > 0 && !IsAnswersDownloading;
        }

        /// <summary>
        ///  プリントを削除します。
        /// </summary>
        private void DeletePrintsExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (listView.SelectedItems.Count == 0) return;

            // Scrolls the selected item into view before the message boxes appear.
            listView.ScrollIntoView(listView.SelectedItem);
            var items = listView.SelectedItems.Cast<SprHistoryItemViewModel>().ToArray();
            // If any selected print is currently open, the whole deletion is refused and nothing
            // is removed.
            if (items.Where(item => item.IsOpened).Any())
            {
                MessageBox.Show(this, "現在開いているプリントは削除できません。",
                    Properties.Resources.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // The default button is No, so pressing Enter does not delete.
            var result = MessageBox.Show(this, "削除してもよろしいですか。",
                Properties.Resources.APPLICATION_NAME, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            if (result != MessageBoxResult.Yes) return;

            // The index is taken before removal so a nearby row can be reselected afterwards.
            int selectedIndex = listView.SelectedIndex;
            bool hasException = false;
            foreach (var item in items)
            {
                // Deletes the whole folder that holds the print file, recursively. The row is
                // removed only if no exception was thrown; a folder that is already gone still has
                // its row removed.
                string dir = Path.GetDirectoryName(item.RealFilePath);
                try
                {
                    if (Directory.Exists(dir)) Directory.Delete(dir, true);
                    viewModel.Items.Remove(item);
                }
                catch (Exception)
                {
                    // A failed item keeps its row, and the loop goes on with the rest.
                    hasException = true;
                }
            }
            // Clamps the old index to the new end of the list. With 5 rows, index 4 selected and
            // rows 3 and 4 deleted, Min(4, 2) selects the new last row. If every row is deleted,
            // this gives -1 and clears the selection.
            listView.SelectedIndex = Math.Min(selectedIndex, listView.Items.Count - 1);

            // フォルダの削除中に例外が発生した場合
            if (hasException)
            {
                MessageBox.Show(this, "送信履歴の削除に失敗しました。",
                    Properties.Resources.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        ///  プリントを削除できるかを判定します。
        /// </summary>
        private void CanDeletePrintsExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = listView.SelectedItems.Count > 0 && !IsAnswersDownloading;
        }

        /// <summary>
        ///  キャンセルが実行されたときの処理をします。
        /// </summary>
        private void CancelExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Setting DialogResult closes the dialog, which raises Closing and saves the settings.
            DialogResult = false;
        }

        /// <summary>
        ///  ヘルプが実行されたときの処理をします。
        /// </summary>
        private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Help.ShowHelp("0819");
        }

        /// <summary>
        /// 例外からエラーメッセージを表示します。
        /// </summary>
        /// <param name="error"></param>
        private void showErrorMessage(Exception error)
        {
            // Turns the exception into text through GlobalMethod and always shows it, since
            // hasDownloadError keeps its default of true.
            string msg = GlobalMethod.GetErrorMessageString(error, false);
            showResultMessage(msg);
        }

        /// <summary>
        ///  結果表示用メッセージを表示します。
        /// </summary>
        /// <param name="message"></param>
        /// <param name="hasDownloadError"></param>
        private void showResultMessage(string message, bool hasDownloadError = true)
        {
            // Every error and result path ends here, which makes this the common place where the
            // download flag is cleared; when hasDownloadError is false no box is shown.
            IsAnswersDownloading = false;

            if (hasDownloadError)
                MessageBox.Show(message, Properties.Resources.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// 設定情報を読み込みます。
        /// </summary>
        private void loadSettings()
        {
            // 設定ファイルを読み込みます。
            string settingsFile = GlobalMethod.CYTETECSprHistorySettingsPath;
            // A missing or unreadable settings file leaves the XAML defaults in place.
            if (!File.Exists(settingsFile)) return;
            XDocument settings = null;
            try
            {
                settings = XDocument.Load(settingsFile);
            }
            catch (Exception)
            {
                return;
            }

            // 設定情報を取得します。
            XElement elem = settings.Root.Element("history_window");
            // Without a history_window element, no window or column settings are applied.
            if (elem == null) return;
            // An explicit cast on a missing attribute throws, and so does a non-numeric value.
            // That skips the rest of this block, but column loading still runs. A saved Minimized
            // state is never restored.
            try
            {
                // ウインドウのサイズと状態を取得します。
                Width = (double)elem.Attribute("width");
                Height = (double)elem.Attribute("height");
                WindowState state = GlobalMethod.StringToWindowState((string)elem.Attribute("window_state"));
                if (state != WindowState.Minimized) WindowState = state;
                answersDirectory = (string)elem.Attribute("answers_directory");
            }
            catch (Exception)
            {
            }

            // リストビューの情報を取得します。
            XElement viewElem = elem.Element("list_view");
            // Column layout needs both list_view and columns; if either is missing, loading stops
            // here.
            if (viewElem == null) return;
            XElement columnsElem = viewElem.Element("columns");
            if (columnsElem == null) return;

            // リストビューの情報を設定します。
            CollectionViewSource viewSource = Resources["listViewSource"] as CollectionViewSource;
            if (viewSource == null) return;
            try
            {
                // Existing sort descriptions are cleared before the rebuild, so only saved
                // directions apply. A duplicate or missing column name makes ToDictionary throw,
                // which the catch absorbs, leaving the sort cleared.
                var descriptions = viewSource.SortDescriptions;
                descriptions.Clear();
                var columns = columnsElem.Elements("column").ToDictionary(column => (string)column.Attribute("name"));
                // Saved entries are matched to grid columns by SortMemberPath. Columns with no
                // saved entry keep their XAML settings.
                foreach (var viewColumn in listView.Columns.ToArray())
                {
                    XElement columnElem;
                    if (columns.TryGetValue(viewColumn.SortMemberPath, out columnElem))
                    {
                        viewColumn.DisplayIndex = (int)columnElem.Attribute("display_index");
                        viewColumn.Width = new DataGridLength((double)columnElem.Attribute("width"));
                        viewColumn.SortDirection = GlobalMethod.StringToSortDirection((string)columnElem.Attribute("sort_direction"));
                        // Sort descriptions are added in listView.Columns order, so when several
                        // columns are sorted that order sets their priority.
                        if (viewColumn.SortDirection != null)
                        {
                            descriptions.Add(new SortDescription(viewColumn.SortMemberPath, viewColumn.SortDirection.Value));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 設定情報を書き込みます。
        /// </summary>
        private void saveSettings()
        {
            // If the history folder cannot be created, nothing is saved.
            if (!Directory.Exists(GlobalMethod.CYTETECSprHistoryPath))
            {
                try
                {
                    Directory.CreateDirectory(GlobalMethod.CYTETECSprHistoryPath);
                }
                catch (Exception)
                {
                    return;
                }
            }
            // 設定ファイルを読み込みます。
            string settingsFile = GlobalMethod.CYTETECSprHistorySettingsPath;
            // The existing file is loaded so that other elements under the root are kept.
            XDocument settings = null;
            if (File.Exists(settingsFile))
            {
                try
                {
                    settings = XDocument.Load(settingsFile);
                }
                catch (Exception)
                {
                }
            }
            // An unreadable file is replaced by a fresh settings root. Width and height are stored
            // as at least MinWidth and MinHeight, and an unset answer folder is stored as an empty
            // string.
            if (settings == null) settings = new XDocument(new XElement("settings"));

            // ウインドウの情報を設定します。
            XElement windowElem = new XElement("history_window",
                new XAttribute("width", Math.Max(ActualWidth, MinWidth)),
                new XAttribute("height", Math.Max(ActualHeight, MinHeight)),
                new XAttribute("window_state", GlobalMethod.WindowStateToString(WindowState)),
                new XAttribute("answers_directory", answersDirectory ?? ""),

                // リストビューの情報を設定します。
                new XElement("list_view",
                    new XElement("columns", listView.Columns.Select(column =>
                        new XElement("column",
                            new XAttribute("name", column.SortMemberPath),
                            new XAttribute("display_index", column.DisplayIndex),
                            new XAttribute("width", column.ActualWidth),
                            new XAttribute("sort_direction", GlobalMethod.SortDirectionToString(column.SortDirection))
                        ))
                    )
                )
            );

            // ウインドウの情報を置き換えます。
            XElement oldWindowElem = settings.Root.Element("history_window");
            // Only the history_window element is replaced or appended; sibling elements are left
            // untouched.
            if (oldWindowElem == null)
            {
                settings.Root.Add(windowElem);
            }
            else
            {
                oldWindowElem.ReplaceWith(windowElem);
            }

            // 設定ファイルに書き込みます。
            try
            {
                // Write failures are ignored, and the window closes anyway.
                settings.Save(settingsFile);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// データセルを取得します。
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="columnIndex"></param>
        private DataGridCell getDataGridCell(int rowIndex, int columnIndex)
        {
            // Finds the row, then the DataGridCellsPresenter in its visual tree, then the cell
            // container at columnIndex.
            if (listView.Items == null || listView.Items.IsEmpty) return null;
            var row = getDataGridRow(rowIndex);
            if (row == null) return null;
            var presenter = Dorlania.CYTETEC.Common.Object.Control.GetVisualChild<DataGridCellsPresenter>(row);
            var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);
            // Under virtualization a cell may not be generated yet. Layout is updated and the cell
            // scrolled into view before one retry, and the result can still be null.
            if (cell == null)
            {
                listView.UpdateLayout();
                listView.ScrollIntoView(row, listView.Columns[columnIndex]);
                cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);
            }
            return cell;
        }

        /// <summary>
        /// データ行を取得します。
        /// </summary>
        /// <param name="index"></param>
        private DataGridRow getDataGridRow(int index)
        {
            if (listView.Items == null || listView.Items.IsEmpty) return null;
            // Row containers exist only for realized rows, so on a miss the grid updates its
            // layout and scrolls to the item before one retry. index must be in range, because
            // Items[index] is read.
            var row = (DataGridRow)listView.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                listView.UpdateLayout();
                listView.ScrollIntoView(listView.Items[index]);
                row = (DataGridRow)listView.ItemContainerGenerator.ContainerFromIndex(index);
            }
            return row;
        }

        /// <summary>
        ///  次のコントロールにフォーカスを移動するコマンドが実行されたときの処理をします。
        /// </summary>
        private void NextControlExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Moves focus straight to openPrintButton, whatever cell currently has focus.
            FocusManager.SetFocusedElement(this, openPrintButton);
        }

        /// <summary>
        ///  前のコントロールにフォーカスを移動するコマンドが実行されたときの処理をします。
        /// </summary>
        private void PrevControlExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Moves focus straight to helpButton, whatever cell currently has focus.
            FocusManager.SetFocusedElement(this, helpButton);
        }

        /// <summary>
        ///  コントロールのキーボードフォーカスが変更されたときの処理をします。
        /// </summary>
        private void listView_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // A mouse click keeps the cell it landed on, and with no selection there is no row to
            // focus.
            if (Mouse.LeftButton == MouseButtonState.Pressed) return;
            if (listView.SelectedIndex == -1) return;
            // Walks up the visual parents of the previously focused element. If it was inside the
            // grid, the focus is only moving between cells and is left alone.
            DependencyObject parent = e.OldFocus as DependencyObject;
            while (parent != null)
            {
                parent = VisualTreeHelper.GetParent(parent);
                if (parent == listView) return;
            }
            // Focus entering the grid from outside by keyboard is sent to the first-column cell of
            // the selected row.
            var cell = getDataGridCell(listView.SelectedIndex, 0);
            if (cell != null)
            {
                FocusManager.SetFocusedElement(this, cell);
            }
        }
    }
}
