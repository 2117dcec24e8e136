/*
 * Dialog that shows registration information. The parameterized constructor fills in the expiry
 * date text and hides the expiration notice when expiretionNotice is false. Cancel closes the
 * dialog with DialogResult false, and hyperlinks open the URL through Process.Start.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using Dorlania.CYTETEC.PrintCreator.SprUploader.Properties;
using System.Diagnostics;


namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    /// <summary>
    /// 登録情報画面クラス
    /// </summary>
    public partial class RegistInfoWindow : BaseWindow
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RegistInfoWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RegistInfoWindow(string schoolName, string exDate, bool expiretionNotice)
        {
            InitializeComponent();

            // 有効期限設定
            textBlockExDate.Text = exDate;

            // The notice stays visible only when expiretionNotice is true.
            if (!expiretionNotice)
            {
                // 有効期限のお知らせ非表示
                expirationMessage.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// キャンセルコマンド実行処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Closes the dialog when it is shown with ShowDialog, and the caller receives false.
            DialogResult = false;
        }

        /// <summary>
        /// ブラウザ起動処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                // A launch failure shows the exception message instead of being thrown.
                Process.Start(e.Uri.AbsoluteUri);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Properties.Resources.APPLICATION_NAME);
            }
        }
    }
}
