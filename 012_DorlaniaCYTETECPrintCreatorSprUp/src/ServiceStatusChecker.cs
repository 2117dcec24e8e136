using System;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    /// <summary>
    /// 配信サービスの状態を確認するクラス
    /// </summary>
    public class ServiceStatusChecker
    {
        private readonly bool showMessage;
        private CredentialDialog credentialDialog;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="checkNow">真の場合はここで確認を終える（IsRunning・StatusCode を読むだけの呼び出し元用）</param>
        /// <param name="showMessage">真の場合は利用できない時にメッセージを表示する</param>
        public ServiceStatusChecker(bool checkNow, bool showMessage)
        {
            this.showMessage = showMessage;
            if (checkNow)
            {
                checkServiceStatus();
            }
        }

        /// <summary>
        /// 確認の完了（sender はこのクラス、Result はサービスの状態 JSON）
        /// </summary>
        public event DownloadStringCompletedEventHandler CheckServiceStatusCompleted;

        /// <summary>
        /// 利用できない場合のメッセージ
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// サービスの状態コード（200：稼働中、-1：認証がキャンセルされた）
        /// </summary>
        public int StatusCode { get; private set; }

        /// <summary>
        /// サービスが稼働中か
        /// </summary>
        public bool IsRunning => StatusCode == ConstMembers.ServiceStatusRunnning;

        private static Uri statusUri => new Uri(GlobalMethod.EndPointUrl + "/service_status?system_version=" + Uri.EscapeDataString(GlobalMethod.SystemVersion));

        /// <summary>
        /// 非同期で確認する
        /// </summary>
        /// <param name="userState">完了イベントの UserState に渡す値</param>
        public void CheckServiceStatusAsync(object userState)
        {
            Message = null;
            StatusCode = 0;
            startDownload(userState);
        }

        private void startDownload(object userState)
        {
            var wc = createWebClient();
            try
            {
                wc.DownloadStringCompleted += wc_DownloadStringCompleted;
                wc.DownloadStringAsync(statusUri, userState);
            }
            catch (Exception ex)
            {
                wc.Dispose();
                Message = GlobalMethod.GetErrorMessageString(ex, false);
            }
        }

        private void wc_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            ((WebClient)sender).Dispose();
            if (e.Error != null && askCredential(e.Error))
            {
                startDownload(e.UserState);
                return;
            }
            if (e.Error != null)
            {
                setError(e.Error);
            }
            else if (!e.Cancelled)
            {
                setStatus(e.Result);
            }
            CheckServiceStatusCompleted?.Invoke(this, e);
        }

        /// <summary>
        /// 同期で確認する
        /// </summary>
        private void checkServiceStatus()
        {
            using (var wc = createWebClient())
            {
                while (true)
                {
                    try
                    {
                        setStatus(wc.DownloadString(statusUri));
                    }
                    catch (Exception ex)
                    {
                        if (askCredential(ex)) continue;
                        setError(ex);
                    }
                    break;
                }
            }
            if (showMessage && !IsRunning && StatusCode != ConstMembers.CredentialUICanceled)
            {
                showMessageBox();
            }
        }

        private void showMessageBox()
        {
            System.Windows.MessageBox.Show(Message, Properties.Resources.APPLICATION_NAME, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
        }

        private static WebClient createWebClient()
        {
            var wc = new WebClient();
            wc.Encoding = Encoding.UTF8;
            wc.Headers.Add("x-api-key", GlobalMethod.ApiKey);
            return wc;
        }

        /// <summary>
        /// サービスの状態 JSON を読む
        /// </summary>
        private void setStatus(string result)
        {
            try
            {
                dynamic data = JsonConvert.DeserializeObject(result);
                StatusCode = data.service_status_code;
                string message = data.service_status_message;
                Message = IsRunning ? null : GlobalMethod.ReplaceNewlineCode(message);
            }
            catch (Exception ex)
            {
                StatusCode = 0;
                Message = GlobalMethod.GetErrorMessageString(ex, false);
            }
        }

        private void setError(Exception error)
        {
            if (StatusCode == ConstMembers.CredentialUICanceled)
            {
                Message = null;
                return;
            }
            StatusCode = 0;
            Message = GlobalMethod.GetErrorMessageString(error, false);
        }

        /// <summary>
        /// プロキシの認証が必要な場合に資格情報を入力させる
        /// </summary>
        /// <returns>入力された場合は真（再試行する）。キャンセルされた場合は StatusCode が -1 になる</returns>
        private bool askCredential(Exception error)
        {
            var response = (error as WebException)?.Response as HttpWebResponse;
            if (response == null || response.StatusCode != HttpStatusCode.ProxyAuthenticationRequired || WebRequest.DefaultWebProxy == null)
            {
                return false;
            }
            if (credentialDialog == null)
            {
                credentialDialog = new CredentialDialog()
                {
                    Caption = Properties.Resources.APPLICATION_NAME,
                    Message = "プロキシサーバーの認証情報を入力してください。",
                };
            }
            else
            {
                credentialDialog.AuthError = CredentialDialog.CredAuthError.ERROR_LOGON_FAILURE;
            }
            if (!credentialDialog.ShowDialog())
            {
                StatusCode = ConstMembers.CredentialUICanceled;
                return false;
            }
            WebRequest.DefaultWebProxy.Credentials = credentialDialog.Credential;
            return true;
        }
    }
}
