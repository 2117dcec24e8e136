/*
 * Shows a QR code built from the recording ID assigned through PrintId and saves it as a PNG with
 * a white border. Setting PrintId builds the QR code object and a 10x preview, and the save
 * command later renders that same object at scale 3, so nothing can be saved until an ID has been
 * set. Window size, state and the last save folder are read from the "qrcode_window" element of an
 * XML settings file in the constructor. They are written back to it when the window closes, and
 * other elements in that file are kept.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Xml.Linq;
using Microsoft.Win32;
using QRCode;
using Dorlania.CYTETEC.PrintCreator.SprUploader.Properties;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    /// <summary>
    /// QR コード確認ウィンドウクラス
    /// </summary>
    public partial class QRCodeWindow : BaseWindow
    {
        /// <summary>
        /// Stays null until PrintId is first set to a new value, and SaveExecuted returns early
        /// while it is null.
        /// </summary>
        private QRCode.QRCode qrCode = null;
        private string printId = null;    // 収録 ID
        /// <summary>
        /// Starts as the Documents folder. loadSettings may replace it with the stored folder, or
        /// with null when the attribute is missing, and SaveExecuted falls back to Documents if it
        /// is empty or no longer exists.
        /// </summary>
        private string imageDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public QRCodeWindow()
        {
            InitializeComponent();

            // Saving on Closing stores the size and folder on every close, including one caused by
            // setting DialogResult in CancelExecuted.
            this.Closing += new CancelEventHandler(QRCodeWindow_Closing);

            // 設定読み込み
            loadSettings();
        }

        /// <summary>
        /// ウィンドウクローズ処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QRCodeWindow_Closing(object sender, CancelEventArgs e)
        {
            // 設定保存
            saveSettings();
        }

        /// <summary>
        /// 収録 ID プロパティ
        /// </summary>
        public string PrintId
        {
            get { return printId; }
            set
            {
                // Assigning the same ID again skips rebuilding the code and the preview image.
                if (this.printId != value)
                {
                    this.printId = value;
                    this.runPrintId.Text = this.printId;

                    // QR コード作成
                    this.qrCode = new QRCode.QRCode(this.printId, ErrorCorrection.Level_Q);

                    // The on-screen preview is rendered at scale 10, while the saved file uses
                    // scale 3 in saveQRCode.
                    using (Bitmap qrImage = qrCode.ToBitmap(10))
                    {
                        this.qrCodeImage.Source = GlobalMethod.ToImageSource(qrImage);
                    }
                }
            }
        }

        /// <summary>
        /// 保存コマンド実行処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (qrCode == null) { return; }

            // 保存ダイアログ表示
            SaveFileDialog dialog = new SaveFileDialog();
            // ディレクトリ設定
            if (!string.IsNullOrEmpty(this.imageDirectory) && System.IO.Directory.Exists(this.imageDirectory))
            {
                dialog.InitialDirectory = this.imageDirectory;
            }
            else
            {
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            dialog.Title = "QR コードの保存";
            dialog.FileName = string.Format("QRコード - {0}.png", this.PrintId);
            dialog.Filter = "PNG ファイル(*.png)|*.png";
            dialog.FilterIndex = 1;
            dialog.DefaultExt = ".png";
            // ShowDialog returns a nullable bool, so both false (Cancel) and null abort the save.
            if (dialog.ShowDialog(this) != true)
            {
                return;
            }

            // 前回ディレクトリ設定
            this.imageDirectory = Path.GetDirectoryName(dialog.FileName);

            // The chosen folder is remembered before writing, so even a failed save sets the next
            // initial folder and is later persisted by saveSettings.
            try
            {
                saveQRCode(dialog.FileName, 3);
            }
            catch (Exception)
            {
                // Any exception from encoding or writing ends up here, and only a generic warning
                // is shown.
                MessageBox.Show(this,
                    "QR コードの保存に失敗しました。",
                    Properties.Resources.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Warning);

                return;
            }

            MessageBox.Show(this,
                "QR コードの保存が完了しました。",
                Properties.Resources.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// キャンセルコマンド実行処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it, which raises
            // Closing and runs saveSettings.
            this.DialogResult = false;
        }

        /// <summary>
        /// ヘルプコマンド実行処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Help.ShowHelp("0818");
        }

        /// <summary>
        /// ブラウザ起動処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            try
            {
                // Failures to launch the URL are reported with the exception message instead of
                // being thrown.
                Process.Start(e.Uri.AbsoluteUri);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Properties.Resources.APPLICATION_NAME);
            }
        }

        #region QRCode 保存

        /// <summary>
        /// QR コード保存
        /// </summary>
        /// <param name="filePath">保存パス</param>
        /// <param name="scale">拡大率</param>
        private void saveQRCode(string filePath, int scale)
        {
            using (Bitmap srcImage = qrCode.ToBitmap(scale))
            {
                // The border is one tenth of the code's width, using integer division, on each
                // side. For example, a 250-pixel code gets a 25-pixel margin and a 300x300 output.
                int margin = srcImage.Width / 10;
                // The new bitmap starts transparent, so the Clear(White) call below is what makes
                // the border white.
                using (Bitmap dstImage = new Bitmap(srcImage.Width + 2 * margin, srcImage.Height + 2 * margin))
                {
                    using (Graphics graphics = Graphics.FromImage(dstImage))
                    {
                        graphics.Clear(Color.White);
                        graphics.DrawImage(srcImage, margin, margin);
                    }
                    // Saving happens after the Graphics object is disposed, and any I/O error
                    // propagates to SaveExecuted.
                    dstImage.Save(filePath, ImageFormat.Png);
                }
            }
        }
        #endregion

        #region 設定読み書き処理
        /// <summary>
        /// 設定読み込み処理
        /// </summary>
        private void loadSettings()
        {
            string settingsPath = GlobalMethod.CYTETECSprHistorySettingsPath;
            // Without a settings file, the window keeps its XAML size and the default folder.
            if (!File.Exists(settingsPath)) { return; }

            XDocument xdoc = null;
            try
            {
                xdoc = XDocument.Load(settingsPath);
            }
            catch (Exception)
            {
                // An unreadable or malformed file is ignored, and the defaults are kept.
                return;
            }

            XElement xlistElm = xdoc.Root.Element("qrcode_window");
            if (xlistElm == null) { return; }

            // ウィンドウ設定
            try
            {
                // A missing or non-numeric attribute makes the explicit cast throw. Because
                // everything after the failing line is then skipped, the attributes are applied in
                // order up to the first bad one.
                this.Width = (double)xlistElm.Attribute("width");
                this.Height = (double)xlistElm.Attribute("height");
                WindowState listWndState = GlobalMethod.StringToWindowState((string)xlistElm.Attribute("window_state"));

                // A saved Minimized state is not restored, so the window never opens minimized
                // from settings.
                if (listWndState != WindowState.Minimized)
                {
                    this.WindowState = listWndState;
                }
                imageDirectory = (string)xlistElm.Attribute("image_directory");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 設定保存処理
        /// </summary>
        private void saveSettings()
        {
            if (!Directory.Exists(GlobalMethod.CYTETECSprHistoryPath))
            {
                // 履歴ディレクトリ作成
                try
                {
                    Directory.CreateDirectory(GlobalMethod.CYTETECSprHistoryPath);
                }
                catch (Exception)
                {
                    // If the history folder cannot be created, the settings are not saved.
                    return;
                }
            }

            // 設定ファイル読み込み
            string settingsPath = GlobalMethod.CYTETECSprHistorySettingsPath;
            XDocument xdoc = null;
            if (File.Exists(settingsPath))
            {
                try
                {
                    xdoc = XDocument.Load(settingsPath);
                }
                catch (Exception)
                {
                }
            }
            // A missing or corrupt file is replaced by a fresh "settings" root, so the next save
            // drops whatever the unreadable file held.
            if (xdoc == null)
            {
                xdoc = new XDocument(new XElement("settings"));
            }

            //
            // QR コードウィンドウ設定保存
            //
            XElement xlistElm = new XElement("qrcode_window",
                new XAttribute("width", Math.Max(this.ActualWidth, this.MinWidth)),
                new XAttribute("height", Math.Max(this.ActualHeight, this.MinHeight)),
                new XAttribute("window_state", GlobalMethod.WindowStateToString(this.WindowState)),
                new XAttribute("image_directory", imageDirectory ?? ""));

            // The size saved is at least MinWidth/MinHeight, so a window that was never laid out
            // (actual size 0) stores its minimum. A null folder is stored as "". The existing
            // element is replaced in place, so sibling elements survive.
            XElement currListElm = xdoc.Root.Element("qrcode_window");
            if (currListElm == null)
            {
                xdoc.Root.Add(xlistElm);
            }
            else
            {
                currListElm.ReplaceWith(xlistElm);
            }

            try
            {
                // Write failures are ignored, and the window still closes.
                xdoc.Save(settingsPath);
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
