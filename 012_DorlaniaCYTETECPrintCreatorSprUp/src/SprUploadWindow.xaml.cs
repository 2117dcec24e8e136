/*
 * Drives a dialog that sends a print file to a server. The constructor shows the license status,
 * and the SprInfo setter loads the file's settings into the view model. The update button
 * validates the form, asks for confirmation, copies the temp file, strips its images and starts an
 * asynchronous chain in which each completion handler starts the next request: a service status
 * check, a POST that returns a print id and a signed URL, a PUT of the file to that URL, and a PUT
 * that finalises the print id, after which a local history XML is written. uploadStatus records
 * the reached stage so that error texts show where the chain stopped, and failures after the print
 * id exists send a DELETE for it. Closing the window clears IsUploading, which makes the last step
 * delete the print instead of registering it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using System.Text;
using System.Net;
using System.Xml.Linq;
using Dorlania.CYTETEC.PrintCreator.SprUploader.Properties;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    /// <summary>
    /// SprUploadWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class SprUploadWindow : BaseWindow
    {
        /// <summary>
        /// The print being sent; the update button replaces it with a fresh SprFileInfo built from
        /// the form, and the completion handlers read and fill in that new object.
        /// </summary>
        private SprFileInfo sprInfo;
        /// <summary>
        /// Set as DataContext at the end of the constructor; holds the form values, the backup
        /// arrays used by the radio buttons, and the IsUploading and result message state.
        /// </summary>
        private SprUploadWindowViewModel viewModel = new SprUploadWindowViewModel();
        /// <summary>
        /// Stage marker of the upload chain, set to ① before the status check and advanced to ②, ③
        /// and ④ as each request starts; showResultMessage appends it to error texts.
        /// </summary>
        private string uploadStatus = "①";
        /// <summary>
        /// Set only when the license is valid but ends within 30 days; passed on to
        /// RegistInfoWindow.
        /// </summary>
        private bool expirationNotice;

        public SprUploadWindow()
        {
            this.InitializeComponent();
            // Hooked so that closing during an upload clears IsUploading, which
            // wc3_UploadStringCompleted checks before registering.
            this.Closing += SprUploadWindow_Closing;

            var expirationNote = new Run();
            // DateTime.MinValue marks no registration, which falls through to the unregistered
            // text on hyperlinkGoRgist.
            if (viewModel.ExpirationDate != DateTime.MinValue)
            {
                // An expired license puts its notice on the registration link in red; the other
                // two cases use hyperlinkRegistInfo, so the single Run ends up in exactly one
                // hyperlink.
                if (!viewModel.IsLicenseValid)
                {
                    expirationNote.Text = "有効期限が切れました。再開する場合は、こちらより再登録してください。";
                    this.hyperlinkGoRgist.Foreground = System.Windows.Media.Brushes.Red;
                    this.hyperlinkGoRgist.Inlines.Add(expirationNote);
                }
                else if (viewModel.ExpirationDate.AddDays(-30) < DateTime.Now)   // 有効期限の約1か月前の時間より過ぎていたら有効期限間近と見なす
                {
                    // For example, an expiration date 20 days ahead gives a threshold 10 days in
                    // the past, which is before now, so the near-expiry text is shown.
                    expirationNote.Text = "有効期限が近づいています。延長する場合は、こちらより再登録してください。";
                    this.hyperlinkRegistInfo.Foreground = System.Windows.Media.Brushes.Red;
                    this.hyperlinkRegistInfo.Inlines.Add(expirationNote);
                    this.expirationNotice = true;
                }
                else
                {
                    expirationNote.Text = "登録済み";
                    this.hyperlinkRegistInfo.Inlines.Add(expirationNote);
                }
            }
            else
            {
                expirationNote.Text = "未登録";
                this.hyperlinkGoRgist.Inlines.Add(expirationNote);
            }

            this.DataContext = viewModel;
        }

        /// <summary>
        /// 登録するプリントファイル情報を取得または設定します。
        /// </summary>
        public SprFileInfo SprInfo
        {
            get
            {
                return sprInfo;
            }
            set
            {
                sprInfo = value;

                // A null value only clears the field and leaves the view model untouched.
                if (sprInfo != null)
                {
                    viewModel.FileName = sprInfo.FileName;
                    viewModel.Comment = sprInfo.Comment;

                    var reader = new SprFileReader();
                    // Six flags: indexes 0 to 4 are the one-problem display variants listed in
                    // getConfirmMessage, and index 5 is the whole-layout mode.
                    bool[] exps = {false, false, false, false, false, false};

                    // The presentation mode read from the temp file takes precedence: Q, QA and QE
                    // each select a single variant and clear the rest, Whole keeps the saved
                    // variants and turns on index 5, and any other value uses the saved flags as
                    // they are.
                    switch (reader.GetPresenSaveMode(sprInfo.TempFullPath))
                    {
                        case "Q":
                            exps[0] = true;
                            break;
                        case "QA":
                            exps[1] = true;
                            break;
                        case "QE":
                            exps[2] = true;
                            break;
                        case "Whole":
                            // Needs LayoutVariety to hold at least six entries, since index 5 is
                            // written next.
                            exps = sprInfo.LayoutVariety.ToArray();
                            exps[5] = true;
                            break;
                        default:
                            exps = sprInfo.LayoutVariety.ToArray();
                            break;
                    }

                    viewModel.LayoutVariety = new ObservableCollection<bool>(exps);
                    viewModel.CanAnswer = sprInfo.CanAnswer;

                    // 全て選択した場合と選択しない場合とで使い分けるのに、値を保持しておく一時的なバッファ
                    viewModel.LayoutVarietyBackup = exps.ToArray();
                    // These backups are what RadioButtonOneProblem_Checked restores after the user
                    // switches to the whole layout and back.
                    viewModel.CanAnswerBackup = sprInfo.CanAnswer;

                    // 登録日時変更用
                    viewModel.LayoutVarietyBackupOld = sprInfo.LayoutVariety.ToArray();
                    // LayoutVarietyBackupOld keeps the flags as saved in the settings, before the
                    // presentation mode was applied; wc3_UploadStringCompleted writes them back
                    // before SaveSettings when the whole layout was sent.
                    viewModel.CanAnswerBackupOld = sprInfo.CanAnswer;
                    viewModel.AnswerOptions = new ObservableCollection<string>(sprInfo.AnswerOptions);

                    // With index 5 off, the one-problem radio is checked, and its handler copies
                    // the backup flags into indexes 0 to 4, which here are the same values.
                    if (!viewModel.LayoutVariety[5])
                    {
                        this.radioButtonOneProblem.IsChecked = true;
                    }
                }
            }
        }

        #region アップロード処理

        private void buttonUpdate_Click(object sender, RoutedEventArgs e)
        {
            // Clears any earlier message; because showResultMessage always resets IsUploading,
            // this also ends a previous uploading state.
            showResultMessage("", false);

            // 入力チェック
            var validationMessage = viewModel.Validate();

            if (!string.IsNullOrEmpty(validationMessage))
            {
                MessageBox.Show(this, "入力内容を確認してください。\n\n" + validationMessage, Properties.Resources.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // 登録確認
            if (MessageBox.Show(this, getConfirmMessage(), Properties.Resources.APPLICATION_NAME, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }

            // Checked after the confirmation, so the dialogs still appear without a loaded print,
            // but nothing is sent then.
            if (sprInfo == null)
            {
                return;
            }

            // 送信するデータを作成
            SprFileInfo sprInfoUpdate = sprInfo;

            // A new object is built so the sent values come only from the form, while ProblemNums,
            // FolderName and TempFileName are carried over from the loaded one.
            sprInfo = new SprFileInfo();
            // ForTeacher is true when the license is not valid.
            sprInfo.ForTeacher = !viewModel.IsLicenseValid;
            sprInfo.FileName = viewModel.FileName;
            sprInfo.Comment = viewModel.Comment;

            sprInfo.LayoutVariety = viewModel.LayoutVariety.ToArray();

            sprInfo.CanAnswer = viewModel.CanAnswer;
            // Blank or whitespace options become null, so the server receives null rather than
            // empty text for unused slots.
            sprInfo.AnswerOptions = viewModel.AnswerOptions.Select(answer =>
            {
                return !string.IsNullOrWhiteSpace(answer) ? answer : null;
            }).ToArray();

            sprInfo.ProblemNums = sprInfoUpdate.ProblemNums;
            sprInfo.FolderName = sprInfoUpdate.FolderName;

            sprInfo.TempFileName = sprInfoUpdate.TempFileName;
            // The copy is named after the print name; for example, a print named Test becomes
            // "送信履歴 - Test.spr".
            sprInfo.RealFileName = string.Concat("送信履歴 - ", sprInfo.FileName, ".spr");

            // アップロード用にコピーして画像を削除する。
            try
            {
                // Overwrites any earlier copy with the same name; a failure reports the error and
                // stops before any request is made.
                File.Copy(sprInfo.TempFullPath, sprInfo.RealFullPath, true);
            }
            catch (Exception ex)
            {
                showErrorMessage(ex);
                return;
            }

            var rim = new SprImageRemover();
            // The temp file stays intact and only the copy loses its images; the second argument
            // is true in one-problem mode, and the returned count becomes the PageNum sent to the
            // server.
            sprInfo.PageNum = rim.RemoveImages(sprInfo.RealFullPath, !sprInfo.LayoutVariety[5]);

            // Shown before IsUploading is set, because showResultMessage clears IsUploading.
            showResultMessage("プリントを送信しています。", false);
            viewModel.IsUploading = true;

            uploadStatus = "①";

            var checker = new ServiceStatusChecker(false, false);
            // ping確認完了を受け取るハンドラをセットする
            checker.CheckServiceStatusCompleted += wc0_DownloadStringCompleted;
            // The result arrives in wc0_DownloadStringCompleted.
            checker.CheckServiceStatusAsync(null);

            // 確認に失敗した場合はここでエラーメッセージを表示する
            if (!string.IsNullOrEmpty(checker.Message))
            {
                // The message is shown with the stage marker ① appended.
                showResultMessage(checker.Message, true);
            }
        }

        /// <summary>
        /// Step after the status check: parses service_status_code from the JSON reply and, only
        /// when it is 200, posts the print metadata to /prints.
        /// </summary>
        private void wc0_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                var checker = sender as ServiceStatusChecker;
                // A StatusCode of -1 ends the upload without a message; no print id exists yet, so
                // there is nothing to delete on the server.
                if (checker != null && checker.StatusCode == -1)
                {
                    // アップロード中にサービス確認でタイムアウトエラーが発生した場合、sprInfo.PrintId　が取得できていないので
                    // 登録したプリント情報をサーバから削除できない。とりいそぎキャンセルされたとしてる
                    viewModel.IsUploading = false;
                    return;
                }

                showErrorMessage(e.Error);
                return;
            }

            if (e.Cancelled)
            {
                showResultMessage("プリントの送信が中断されました。", false);
                return;
            }

            // Stays 0 if parsing fails, so the POST below is skipped after the error is shown.
            int serviceStatusCode = 0;
            try
            {
                dynamic result = JsonConvert.DeserializeObject(e.Result);
                serviceStatusCode = result.service_status_code;

                if (serviceStatusCode != 200)   // 200 以外はサービスが利用不可な状態（メンテ中とか）
                {
                    string message = result.service_status_message;
                    // Any other code shows the server's message with stage ① appended and stops
                    // the chain.
                    showResultMessage(GlobalMethod.ReplaceNewlineCode(message), hasUploadError: true);
                }
            }
            catch (Exception ex)
            {
                showErrorMessage(ex);
            }

            if (serviceStatusCode == 200)
            {
                // From here on, errors carry marker ②.
                uploadStatus = "②";
                // アップロードの準備を送信
                try
                {
                    var data = new
                    {
                        for_teacher = sprInfo.ForTeacher,
                        file_name = sprInfo.FileName,
                        file_type = "application/spr",
                        file_size = sprInfo.FileSize,
                        layout_variety = sprInfo.LayoutVariety,
                        can_answer = sprInfo.CanAnswer,
                        answer_options = sprInfo.CanAnswer ? sprInfo.AnswerOptions : new string[]{ null, null, null },
                        problem_nums = sprInfo.ProblemNums,
                        page_num = sprInfo.PageNum,
                        school_num = string.IsNullOrWhiteSpace(viewModel.SchoolNum) ? null : viewModel.SchoolNum,
                        school_name = string.IsNullOrWhiteSpace(viewModel.SchoolName) ? null : viewModel.SchoolName,
                    };

                    string jsonStr = JsonConvert.SerializeObject(data);

                    var wc = new WebClient();
                    try
                    {
                        wc.Encoding = Encoding.UTF8;
                        wc.Headers.Add("Content-Type", "application/json");
                        wc.Headers.Add("x-api-key", GlobalMethod.ApiKey);
                        // The reply, containing print_id and a signed URL, is handled in
                        // wc1_UploadStringCompleted, which also disposes this client.
                        wc.UploadStringCompleted += wc1_UploadStringCompleted;

                        wc.UploadStringAsync(new Uri(GlobalMethod.EndPointUrl + "/prints"), "POST", jsonStr);
                    }
                    catch (Exception ex)
                    {
                        showErrorMessage(ex);
                        // The client is disposed here only when starting the request throws;
                        // otherwise its completion handler disposes it.
                        wc.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    showErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// Third step: reads the signed URL and print id from the POST reply and uploads the
        /// image-free copy with PUT.
        /// </summary>
        private void wc1_UploadStringCompleted(object sender, UploadStringCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                showErrorMessage(e.Error);
                ((WebClient)sender).Dispose();
                return;
            }

            if (e.Cancelled)
            {
                showResultMessage("プリントの送信が中断されました。", false);
                ((WebClient)sender).Dispose();
                return;
            }

            uploadStatus = "③";

            try
            {
                dynamic result = JsonConvert.DeserializeObject(e.Result);
                string url = result.signed_url;

                // PrintId is stored before the file upload so that every later failure can delete
                // the server record through removePrintId.
                sprInfo.PrintId = result.print_id;
                // Both datetimes are kept as text for the history XML written in
                // registerSprHistory.
                sprInfo.CreateDatetime = result.create_datetime.ToString();
                sprInfo.ExpDatetime = result.exp_datetime.ToString();

                // アップロード
                var wc = new WebClient();
                try
                {
                    wc.Headers.Add("Content-Type", "application/spr");
                    wc.UploadFileCompleted += wc2_UploadFileCompleted;
                    // The signed URL is used as the server returned it; no API key header is added
                    // for this request.
                    wc.UploadFileAsync(new Uri(url), "PUT", sprInfo.RealFullPath);
                }
                catch (Exception ex)
                {
                    showErrorMessage(ex);
                    wc.Dispose();
                    // removePrintId returns at once if PrintId was never set, for example when the
                    // reply could not be parsed.
                    removePrintId();
                }
            }
            catch (Exception ex)
            {
                showErrorMessage(ex);
                removePrintId();
            }

            ((WebClient)sender).Dispose();
        }

        /// <summary>
        /// Fourth step: after the file reaches storage, a PUT to /prints/{print id} with the id in
        /// the body completes the registration.
        /// </summary>
        private void wc2_UploadFileCompleted(object sender, UploadFileCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                showErrorMessage(e.Error);
                removePrintId();
                ((WebClient)sender).Dispose();
                return;
            }

            if (e.Cancelled)
            {
                showResultMessage("プリントの送信が中断されました。", false);
                removePrintId();
                ((WebClient)sender).Dispose();
                return;
            }

            uploadStatus = "④";
            // アップロード完了
            try
            {
                var data = new
                {
                    print_id = sprInfo.PrintId,
                };

                string jsonStr = JsonConvert.SerializeObject(data);

                var wc = new WebClient();
                try
                {
                    wc.Encoding = Encoding.UTF8;
                    wc.Headers.Add("Content-Type", "application/json");
                    wc.Headers.Add("x-api-key", GlobalMethod.ApiKey);
                    wc.UploadStringCompleted += wc3_UploadStringCompleted;
                    wc.UploadStringAsync(new Uri(GlobalMethod.EndPointUrl + "/prints/" + sprInfo.PrintId), "PUT", jsonStr);
                }
                catch (Exception ex)
                {
                    showErrorMessage(ex);
                    wc.Dispose();
                    removePrintId();
                }
            }
            catch (Exception ex)
            {
                showErrorMessage(ex);
                removePrintId();
            }

            ((WebClient)sender).Dispose();
        }

        /// <summary>
        /// Last step: unless the window was closed meanwhile, writes the history XML, saves the
        /// settings, deletes the temp file and closes the dialog with true.
        /// </summary>
        private void wc3_UploadStringCompleted(object sender, UploadStringCompletedEventArgs e)
        {

            if (e.Error != null)
            {
                showErrorMessage(e.Error);
                removePrintId();
                ((WebClient)sender).Dispose();
                return;
            }

            if (e.Cancelled)
            {
                showResultMessage("プリントの送信が中断されました。", false);
                removePrintId();
                ((WebClient)sender).Dispose();
                return;
            }

            // IsUploading is false here when the window was closing, so the finished server record
            // is deleted instead of registered.
            if (!viewModel.IsUploading)
            {
                removePrintId();
                ((WebClient)sender).Dispose();
                return;
            }

            if (registerSprHistory())
            {
                showResultMessage("", false);

                // Index 5 stays true; only the one-problem flags and CanAnswer revert to the
                // settings loaded with the file, so SaveSettings stores those.
                if (sprInfo.LayoutVariety[5])
                {
                    // 「レイアウト通り」用メソッドをそのまま使ってるので、選択前の値に戻す必要がある。
                    for (int i = 0; i < 5; i++)
                    {
                        sprInfo.LayoutVariety[i] = viewModel.LayoutVarietyBackupOld[i];
                    }
                    sprInfo.CanAnswer = viewModel.CanAnswerBackupOld;
                }

                sprInfo.SaveSettings();

                try
                {
                    // Errors while deleting the temp file are ignored, so the dialog still closes
                    // as successful.
                    if (File.Exists(sprInfo.TempFullPath))
                    {
                        File.Delete(sprInfo.TempFullPath);
                    }
                }
                catch
                {
                }
                // Setting DialogResult closes the window opened with ShowDialog.
                this.DialogResult = true;
            }
            else
            {
                // Uses the default error flag, so the stage marker ④ is appended before the server
                // record is deleted.
                showResultMessage("送信履歴への登録に失敗しました。");
                removePrintId();
            }

            ((WebClient)sender).Dispose();
        }

        /// <summary>
        /// Returns false after showing the error when the file cannot be saved; the caller then
        /// deletes the server record.
        /// </summary>
        private bool registerSprHistory()
        {
            // 登録履歴用ファイル情報を保存
            var xd = new XDocument(
                new XElement("print_info",
                    new XAttribute("print_id", sprInfo.PrintId),
                    new XAttribute("file_name", sprInfo.FileName),
                    new XAttribute("real_file_name", sprInfo.RealFileName),
                    new XAttribute("create_datetime", sprInfo.CreateDatetime),
                    new XAttribute("exp_datetime", sprInfo.ExpDatetime),
                    new XAttribute("comment", sprInfo.Comment ?? ""),
                    new XAttribute("can_answer", sprInfo.CanAnswer)));
            try
            {
                // The file goes to a folder named by FolderName under the history path, replacing
                // any existing file_info.xml there; a null comment is written as an empty
                // attribute.
                xd.Save(Path.Combine(GlobalMethod.CYTETECSprHistoryPath, sprInfo.FolderName, "file_info.xml"));
            }
            catch (Exception ex)
            {
                showErrorMessage(ex);
                return false;
            }
            return true;
        }

        private void showErrorMessage(Exception error)
        {
            string message = GlobalMethod.GetErrorMessageString(error, false);
            // Reported as an upload error, so the current stage marker is appended.
            showResultMessage(message);
        }

        /// <summary>
        /// Replaces the result text; with hasUploadError, which defaults to true, the stage marker
        /// is appended, so an error during the file upload ends with ③.
        /// </summary>
        private void showResultMessage(string message, bool hasUploadError = true)
        {
            viewModel.ResultMessage = message;

            if (hasUploadError)
            {
                viewModel.ResultMessage += uploadStatus;
            }

            viewModel.HasUploadError = hasUploadError;
            // Every call ends the uploading state, including calls with plain progress text or an
            // empty message.
            viewModel.IsUploading = false;
        }

        /// <summary>
        /// Only clears the flag; requests already in flight continue, and wc3_UploadStringCompleted
        /// deletes the print when it sees the flag cleared.
        /// </summary>
        private void SprUploadWindow_Closing(object sender, CancelEventArgs e)
        {
            //アップロード中に閉じた場合にはアップロード状態を強制解除する
            viewModel.IsUploading = false;
        }
        #endregion

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            // Closes without sending anything.
            this.DialogResult = false;
        }

        private void helpButton_Click(object sender, RoutedEventArgs e)
        {
            Help.ShowHelp("0816");
        }

        /// <summary>
        /// 登録したプリント情報をサーバから削除します。
        /// </summary>
        private void removePrintId()
        {
            // Nothing is sent until a print id exists, so failures before the POST reply need no
            // cleanup.
            if (sprInfo == null || string.IsNullOrEmpty(sprInfo.PrintId))
            {
                return;
            }

            var data = new
            {
                print_id = sprInfo.PrintId
            };

            string jsonStr = JsonConvert.SerializeObject(data);

            var wc = new WebClient();
            try
            {
                wc.Encoding = Encoding.UTF8;
                wc.Headers.Add("Content-Type", "application/json");
                wc.Headers.Add("x-api-key", GlobalMethod.ApiKey);
                // Fire-and-forget: the reply is ignored and the client disposes itself on
                // completion; the id is sent both in the URL and in the body.
                wc.UploadStringCompleted += (sender, e) => { wc.Dispose(); };

                wc.UploadStringAsync(new Uri(GlobalMethod.EndPointUrl + "/prints/" + sprInfo.PrintId), "DELETE", jsonStr);
            }
            catch (Exception)
            {
                // If starting the request throws, the client is disposed and no message is shown.
                wc.Dispose();
            }
        }

        /// <summary>
        /// 登録確認用のメッセージを生成して取得します。
        /// </summary>
        private string getConfirmMessage()
        {
            // Lines are joined with \n at the end, so the separate "\n" entry yields an empty line
            // after the question.
            var buffer = new List<string>();

            buffer.Add("次の内容で送信してもよろしいですか。");
            buffer.Add("\n");
            buffer.Add("［プリント名］ " + viewModel.FileName);

            // The whole layout takes priority over the one-problem flags listed otherwise.
            if (viewModel.LayoutVariety[5])
            {
                buffer.Add("［ビューアでの表示方法］ レイアウト通り");
            }
            else
            {
                var items = new List<string>();
                var strs = new string[]
                {
                    "問のみ",
                    "問＋答",
                    "問＋解説",
                    "解説のみ",
                    "問＋答＋解説",
                };

                // Index i maps to strs[i]; for example, flags true, false, true, false, false give
                // 問のみ,  問＋解説 inside the brackets.
                for (int i = 0; i < strs.Length; i++)
                {
                    if (viewModel.LayoutVariety[i])
                    {
                        items.Add(strs[i]);
                    }
                }

                buffer.Add("［ビューアでの表示方法］ 一問ずつ（" + string.Join(",  ", items) + "）");
            }

            buffer.Add("［回答の受付］ " + (viewModel.CanAnswer ? "あり" : "なし"));

            if (viewModel.CanAnswer)
            {
                var answerOptions = new List<string>();

                // Numbering follows the slot position, so options A, blank, C are listed as 1.  A,
                // 3.  C.
                for (int i = 0; i < viewModel.AnswerOptions.Count; i++)
                {
                    if (!string.IsNullOrWhiteSpace(viewModel.AnswerOptions[i]))
                    {
                        answerOptions.Add(string.Format("{0}.  {1}", i + 1, viewModel.AnswerOptions[i]));
                    }
                }

                buffer.Add("［回答選択肢］ " + string.Join(",  ", answerOptions));
            }

            return string.Join("\n", buffer);
        }

        /// <summary>
        /// 登録ページへ移動処理
        /// </summary>
        private void hyperlinkGoRgist_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                // Opens the link's URI with the default handler; any error is shown in a message
                // box.
                System.Diagnostics.Process.Start(e.Uri.AbsoluteUri);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Properties.Resources.APPLICATION_NAME);
            }
        }

        /// <summary>
        /// 有効期限を確認する為に登録ページを表示
        /// </summary>
        private void hyperlinkRegistInfo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // 登録フォームに日付時間まで出力されないので便宜的に日付を1日足して、さらに1分減らす
                var dt = viewModel.ExpirationDate.AddDays(1).AddMinutes(-1);

                // With an expiration at midnight, adding a day and removing a minute shows 23:59
                // on the expiration day; "g" gives short date and time in the current culture.
                var registInfo = new RegistInfoWindow(viewModel.SchoolName, dt.ToString("g"), expirationNotice)
                {
                    Owner = this,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                };

                // Modal, centred on this window.
                registInfo.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Properties.Resources.APPLICATION_NAME);
            }
        }

        /// <summary>
        /// 一問ずつが選択されたらレイアウト通りが選択された値を戻す
        /// </summary>
        private void RadioButtonOneProblem_Checked(object sender, RoutedEventArgs e)
        {
            // Restores indexes 0 to 4 as saved when the whole layout was chosen; index 5 is not
            // touched here.
            for (int i = 0; i < 5; i++)
            {
                viewModel.LayoutVariety[i] = viewModel.LayoutVarietyBackup[i];
            }

            viewModel.CanAnswer = viewModel.CanAnswerBackup;
        }

        /// <summary>
        /// レイアウト通りが選択されたら一問ずつの値を保持しておいて、選択を解除する
        /// </summary>
        private void RadioButtonAll_Checked(object sender, RoutedEventArgs e)
        {
            // The copy includes index 5, but only indexes 0 to 4 are read back later.
            viewModel.LayoutVarietyBackup = viewModel.LayoutVariety.ToArray();
            viewModel.CanAnswerBackup = viewModel.CanAnswer;

            // レイアウト通りの場合は回答を受け付けない
            for (int i = 0; i < 5; i++)
            {
                 viewModel.LayoutVariety[i] = false;
            }

            // CanAnswer is turned off as well, so the whole layout is sent without answer
            // acceptance.
            viewModel.CanAnswer = false;
        }

        /// <summary>
        /// 指導者用登録フラグ
        /// </summary>
        public bool IsLicenseValid
        {
            get
            {
                // Read from the view model; false means the print is sent with for_teacher set to
                // true.
                return viewModel.IsLicenseValid;
            }
        }
    }
}
