/*
 * Runs the presentation application's lifetime: startup checks that the required DLLs sit beside
 * the executable, prepares the presentation system through InitializePresentation, and applies the
 * GPU rendering setting. Exit releases the lock file and mutex and unhooks the display-settings
 * handler. Any exception that reaches the dispatcher is shown to the user, appended to an error
 * log and followed by shutdown. The isLoaed flag, set only after a successful start, and the
 * errorCheck record of the first fatal error are what the exception handler branches on. A Flash
 * failure after load, or one particular COM copy error, is reported and the application keeps
 * running.
 */
using System;
using System.Text;
using System.Windows;
using Dorlania.CYTETEC.Common;
using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using Dorlania.CYTETEC.Common.FlashLoader.Exceptions;
using Dorlania.CYTETEC.Presentation.Common.Check;
using Dorlania.CYTETEC.Presentation.Properties;
using Microsoft.Win32;
using System.Windows.Interop;
using System.Reflection;
using System.IO;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        #region プロパティ
        /// <summary>
        /// プレゼンテーションシステム準備が完了しているかを取得します。
        /// </summary>
        public bool isLoaed
        {
            get;
            // Only Application_Startup sets this, and only after PreparPresenSystem succeeds, so
            // the exception handler can tell startup failures from failures in a running
            // presentation.
            private set;
        }
        #endregion

        #region メンバ変数
        /// <summary>エラーチェック情報</summary>
        private errorInfo errorCheck = new errorInfo();
        #endregion

        #region メソッド

        #region Application_Startup
        /// <summary>
        /// プレゼンテーションの起動時処理をします。
        /// </summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="e">イベント データ</param>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // プレゼンテーションクラスを生成
            InitializePresentation.AppClass = this;

            // 明示的にシャットダウンするまで終了しない
            ShutdownMode = ShutdownMode.OnExplicitShutdown;

            // 必須ファイルの存在チェック
            string[] dllList = {
	       		                   @"DBCommon.dll",
                                   @"Interop.ShockwaveFlashObjects.dll",
                                   @"AxInterop.ShockwaveFlashObjects.dll",                                  
                                   @"FlashLoader.dll",                                    
                                   @"ImageCopier.dll",
                                   @"SprOperator.dll",
                                   @"DotNetZip.dll",
                                   @"DataInformation.dll",
                                   @"JudgeInfoLib.dll",
                                   "CYTETECInstallInfo.dll"
                               };
            // An empty result means every listed file exists; otherwise it holds the missing names
            // joined by commas and line breaks, ready to drop into the message.
            string getPath = dllFileExis(dllList);

            if (! string.IsNullOrEmpty(getPath))
            {
                // 存在しないファイルがあった場合
                MessageBoxEx.Show(null,
                                  "起動に必要なファイル\n" + getPath + "\nが見つかりませんでした。\n\n" +
                                  "正しくインストールされていない可能性があります。");

                // アプリケーションの終了
                Application.Current.Shutdown();

                // Shutdown does not end this method, so the return stops the remaining
                // initialization from running against an incomplete installation.
                return;
            }

            // プレゼンテーションシステムの事前準備（メディアライブラリXMLファイルの破損チェック・フォルダリスト取得）
            if (! InitializePresentation.Initialize(e))
            {
                // アプリケーションの終了
                Application.Current.Shutdown();
                // Initialize is given the startup arguments and reports failure by returning
                // false; no message is shown here, so any notice must come from Initialize itself.
                return;
            }

            // メンバ変数を初期化
            this.errorCheck = new errorInfo();

            // 解像度の変更イベントを登録
            SystemEvents.DisplaySettingsChanged += new EventHandler(systemEvents_DisplaySettingsChanged);

            // プレゼンテーション起動
            InitializePresentation.LinkModePath = @"link\Presentation";

            // LinkModePath must be assigned before this call so that preparation sees it; isLoaed
            // stays false if preparation fails.
            if (! InitializePresentation.PreparPresenSystem(true))
            {
                // プレゼンテーションシステムの終了
                Application.Current.Shutdown();

                return;
            }

            // プレゼンシステムが正常に起動した
            this.isLoaed = true;

            // The media player version is checked only for the English and Japanese start types; a
            // failed check only warns, and startup continues.
            if (InitializePresentation.StartType == ConstMembers.StartType.English ||
                InitializePresentation.StartType == ConstMembers.StartType.Japanese)
            {
                //音声の再生には Windows Media Player 10.0以降が必要なので、10.0以降がインストールされているかチェックを行う
                if (! InitializePresentation.CheckMediaPlayerVersion())
                {
                    // The required version is built from the literal 10d formatted with one
                    // decimal, so the text reads "10.0".
                    MessageBoxEx.Show(null,
                                      "音声の再生に必要なバージョンのWindows Media(R) Playerがインストールされていない可能性があります。\n\n" +
                                      "音声の再生にはお使いのパソコンに" + 
                                      "Windows Media(R) Player " + 10d.ToString("F1") + " 以降の" +
                                      "インストールが必要です",
                                      MessageBoxButton.OK,
                                      MessageBoxImage.Exclamation,
                                      MessageBoxResult.Cancel,
                                      "OK",
                                      "はい",
                                      "いいえ",
                                      "キャンセル",
                                      "");
                }
            }

            // GPU描画の設定
            if (InitializePresentation.IsGPURendering)
            {
                // The IsGPURendering setting either applies GPU rendering or removes it, so each
                // start leaves the state consistent with the current setting.
                InitializePresentation.SetGPURendering();
            }
            else
            {
                InitializePresentation.DeleteGPURendering();
            }
        }
        #endregion

        #region systemEvents_DisplaySettingsChanged
        /// <summary>
        /// 画面の解像度が変更された時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void systemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            // スクリーンサイズとボード座標ペアの取得
            InitializePresentation.GetWindowSettingData();
        }
        #endregion

        #region Application_Exit
        /// <summary>
        /// プレゼンテーションの終了時処理をします。
        /// </summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="e">イベント データ</param>
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            //ロック用ファイルを閉じる
            LockCheck.CloseLoackFile();

            // The mutex is released after the lock file is closed; both run even if startup failed
            // part way.
            InitializePresentation.ReleaseMutex();

            // A newly built delegate still removes the handler added at startup, because delegate
            // equality compares the target and the method.
            SystemEvents.DisplaySettingsChanged -= new EventHandler(systemEvents_DisplaySettingsChanged);

            //GPU抑止用のファイルを削除する
            InitializePresentation.DeleteGPURendering();
        }
        #endregion

        #region dllFileExis
        /// <summary>
        /// 指定されたファイルの存在チェックを行います
        /// </summary>
        /// <param name="fileList">確認するファイルの必須ファイルの配列</param>
        /// <returns></returns>
        public string dllFileExis(string[] fileList)
        {
            // Required files are resolved against the directory of the executing assembly rather
            // than the current working directory.
            var	assembly = Assembly.GetExecutingAssembly();
            string	basePath = Path.GetDirectoryName(assembly.Location);

            string	getPath = ""; 
            string getResult ="";         

            // Every file is checked instead of stopping at the first gap; for example, if
            // FlashLoader.dll and DotNetZip.dll are absent, the loop builds
            // "FlashLoader.dll,\nDotNetZip.dll,\n".
            foreach (string fileName in fileList)
            {
                // 実行ファイルパスに対して相対パスで必須ファイルのパスを取得します 
                getPath = Path.Combine(basePath, fileName);

                if (string.IsNullOrEmpty(getPath) || ! File.Exists(getPath))
                {
                    // ファイルが存在していなかったらその名前こ返します（2つ以上ない場合は,で区切る。）
                    getResult += fileName + ",\n";
                }
            }

            // TrimEnd removes every trailing comma and newline character, so the example above
            // becomes "FlashLoader.dll,\nDotNetZip.dll".
            if( ! string.IsNullOrEmpty(getResult) )
            {
                // 最後の「,」と「改行」を削る
                getResult = getResult.TrimEnd(',','\n');
            }

            return getResult;
        }
        #endregion

        #region Restart
        /// <summary>
        /// プレゼンを再起動する
        /// </summary>
        public void Restart()
        {
            // プレゼンテーション起動（初回データの取り込みなどを行う）
            InitializePresentation.PreparPresenSystem(true);
        }
        #endregion

        #region Application_DispatcherUnhandledException
        /// <summary>
        /// プレゼンテーションの例外処理をします。
        /// </summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="e">イベント データ</param>
        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // 起動に必要なファイルが存在しました場合
            if (this.isLoaed)
            {

                // Flash再生に失敗した場合のエラーは出力は無しとする
                if (e.Exception is FlashException)
                {
                    // 注意を表示して抜ける
                    MessageBoxEx.Show(null,
                                      e.Exception.Message,
                                      MessageBoxButton.OK,
                                      MessageBoxImage.Exclamation,
                                      MessageBoxResult.Cancel,
                                      "OK",
                                      "はい",
                                      "いいえ",
                                      "キャンセル",
                                      "");

                    // After a successful load a FlashException is shown as a warning and marked
                    // handled, without touching errorCheck, so the presentation keeps running.
                    e.Handled = true;

                    return;
                }
            }

            //ファイルコピー失敗時の文言
            string errFileNo= "コピーに失敗しました。\n" +
                              "お使いのパソコンでコピー操作を監視するソフトが動作していると、このメッセージが表示されることがあります。\n" +
                              "該当するソフトを一旦終了するか、何度かコピー操作を試みてください。";

            // プレゼンテーションの起動失敗業務以外の例外が届いた場合
            if (! this.errorCheck.isError)
            {
                // The first fatal exception before load gets a generic missing-files message and
                // no exception details.
                if (! this.isLoaed)
                {
                    // 起動処理中にエラーが出たときのメッセージを出す
                    MessageBoxEx.Show(null,
                                      "プレゼンテーションを起動するために必要なファイルが見つかりませんでした。\n" +
                                      "正しくインストールされていない可能性があります。");
                }
                else
                {
                    // ファイルコピーが失敗した場合
                    COMException err = e.Exception as COMException;
                    // This specific COM ErrorCode is treated as a failed copy: the user is told to
                    // retry, and the return skips recording an error, logging and shutdown.
                    if ( err != null && err.ErrorCode == -2147221040 )
                    {
                        MessageBoxEx.Show(null,
                                          errFileNo,
                                          MessageBoxButton.OK,
                                          MessageBoxImage.Exclamation,
                                          MessageBoxResult.Cancel,
                                          "OK",
                                          "はい",
                                          "いいえ",
                                          "キャンセル",
                                          "");

                        e.Handled = true;
                        return;
                    }
                    // それ以外のエラーの場合は、画面を終了して、例外内容を出す
                    else
                    {
                        // Every other exception after load shows the full exception text, then
                        // falls through to be recorded, logged and followed by shutdown.
                        MessageBoxEx.Show(null,
                                          "エラーが発生しましたのでプレゼンテーションを終了します。\n" +
                                          "ご不便をおかけしまして申し訳ございません。\n\n" +
                                          "【エラー詳細】\n" +
                                          e.Exception.ToString(),
                                          MessageBoxButton.OK,
                                          MessageBoxImage.Hand,
                                          MessageBoxResult.Cancel,
                                          "OK",
                                          "はい",
                                          "いいえ",
                                          "キャンセル",
                                          "");
                    }

                }
                // Recording the first error sends any later exception into the else branch, which
                // shows the stored first error's text rather than the new one.
                this.errorCheck.isError = true;
                this.errorCheck.message = e.Exception.ToString();
            }
            // 既に例外が発生している場合
            else
            {
                // ファイルコピーが失敗した場合
                COMException err = e.Exception as COMException;
                if (err != null && err.ErrorCode == -2147221040)
                {
                    // The already-failed branch uses the standard MessageBox with the application
                    // name as the title.
                    MessageBox.Show(errFileNo,
                                    Dorlania.CYTETEC.Presentation.Properties.Resources.APPLICATION_NAME,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Exclamation);

                    e.Handled = true;
                    return;
                }

                // それ以外のエラーの場合は、画面を終了して、例外内容を出す
                MessageBox.Show("エラーが発生しましたのでプレゼンテーションを終了します。\n" +
                                "ご不便をおかけしまして申し訳ございません。\n\n" +
                                "【エラー詳細】\n" +
                                this.errorCheck.message,
                                Dorlania.CYTETEC.Presentation.Properties.Resources.APPLICATION_NAME,
                                MessageBoxButton.OK,
                                MessageBoxImage.Hand);


            }

            // Marking the exception handled keeps the dispatcher from ending the process on its
            // own; shutdown is instead requested explicitly after logging.
            e.Handled = true;
            
            // エラーログを残す
            try
            {
                // savepathは見るが、フォルダがないときは作成しないため、ない場合は出力できない。				
                if (!string.IsNullOrEmpty(InitializePresentation.DataSavePath))
                {
                    // Logging happens only when a data save path is known; the Error subfolder is
                    // created beneath it, and any failure while logging is swallowed so that
                    // shutdown still follows.
                    string logDirPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.DataSavePath, "Error");

                    if (!string.IsNullOrEmpty(logDirPath))
                    {
                        DirectoryInfo logDir = new DirectoryInfo(logDirPath);
                        // Create also succeeds when the folder already exists, so repeated errors
                        // append to the same log.
                        logDir.Create();

                        string logPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, logDir.FullName, "error.log");

                        // The log is opened in append mode and written in Shift_JIS.
                        using (StreamWriter writer = new StreamWriter(logPath, true, Encoding.GetEncoding("Shift_JIS")))
                        {
                            Assembly assembly = Assembly.GetExecutingAssembly();
                            string version = assembly.GetName().Version.ToString();
                            // The assembly version is placed inside the format pattern, so it
                            // comes out as literal text followed by a yyyyMMdd_HH-mm-ss timestamp;
                            // the leading newline leaves a blank line between entries.
                            string dataNow = DateTime.Now.ToString(Environment.NewLine + "【ver" + version + "_yyyyMMdd_HH-mm-ss】");
                            writer.WriteLine(dataNow);
                            writer.WriteLine(e.Exception.ToString());
                        }
                    }
                }
            }
            catch
            {
                // 特にすることはなし。
            }

            // Every path that was not handled early ends here, including repeat exceptions after
            // the first error.
            Application.Current.Shutdown();
        }
        #endregion

        #region getDriveType
        /// <summary>
        /// 実行ファイルの存在するドライブタイプを取得
        /// </summary>
        /// <returns></returns>
        private DriveType getDriveType()
        {
            var	assembly = Assembly.GetExecutingAssembly();
            string	basePath = Path.GetDirectoryName(assembly.Location);

            // The first character of the executable's directory is either a drive letter or, for a
            // UNC path, a backslash.
            string driveChar		=  basePath.Substring(0,1);	
            DriveType drivetype;

            if (string.Equals(driveChar,@"\"))
            {            

                // A path that starts with a backslash is classified as Network without querying
                // DriveInfo.
                drivetype = DriveType.Network;
            }
            	
            else 
            {
                // The single drive letter is passed to DriveInfo to read the drive's type.
                DriveInfo driveInfo = new DriveInfo(driveChar);
                drivetype = driveInfo.DriveType;
            }

            return drivetype;
        }
        #endregion

        #endregion

        #region 構造体
        /// <summary>
        /// A value type held in a field, so assignments through this.errorCheck change the stored
        /// record directly; isError stays false until the first fatal exception is recorded.
        /// </summary>
        private struct errorInfo
        {
            /// <summary>エラーフラグ</summary>
            public bool isError;
            /// <summary>エラー内容</summary>
            public string message;
        }
        #endregion
    }
}
