using System;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;


namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// SelectPrinTImageWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectPrinTImageWindow : Window
    {
        private string targetFilePath, importDirectory, tempPrinTImageDirectoryPath;

        private BookSettingData bookSettingData;

        /// <summary>
        /// 画像一覧
        /// </summary>
        public XmlDocument ImageListDocument { get; private set; }

        /// <summary>
        /// 選択されたレイアウトモード
        /// </summary>
        public string LayoutMode { get; private set; }


        /// <summary>
        /// 取り込み選択を無効にして表示する
        /// </summary>
        /// <param name="targetFilePath">変換対象ファイルのパス</param>
        public SelectPrinTImageWindow(string targetFilePath)
        {
            InitializeComponent();

            // Opened this way, the layout buttons are disabled, so LayoutMode can only be the DB
            // button's mode (PrinTImageMode.DB, "PC"), and ImageListDocument stays null.
            this.stackPanelImport.IsEnabled = false;
            this.gridSprInfo.Visibility = Visibility.Visible;

            this.targetFilePath = targetFilePath;
            this.textBlockImportFileName.Text = System.IO.Path.GetFileName(this.targetFilePath);
        }

        public SelectPrinTImageWindow(BookSettingData bookSettingData, string targetFilePath, string importDirectory)
        {
            InitializeComponent();

            this.bookSettingData = bookSettingData;
            this.targetFilePath = targetFilePath;
            this.importDirectory = importDirectory;

            // ImageListDocument is non-null only when the window was opened with book settings.
            this.ImageListDocument = new XmlDocument();

            this.tempPrinTImageDirectoryPath = bookSettingData.TempPrinTImageDirectoryPath;
            this.textBlockImportFileName.Text = System.IO.Path.GetFileName(this.targetFilePath);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            //親ウィンドウを再アクティブ
            if (this.Owner != null)
            {
                // The owner is reactivated because, with the borderless window closed, focus would
                // otherwise not return to it by itself.
                this.Owner.Activate();
            }
        }
        private void stackPanelImport_Click(object sender, RoutedEventArgs e)
        {
            if (e.Source is Button)
            {
                // Buttons without a Tag, such as cancel, are ignored, so they cannot close the
                // dialog with a result.
                if (((Button)e.Source).Tag == null)
                {
                    return;
                }
                this.LayoutMode = ((Button)e.Source).Tag.ToString();

                if (!string.IsNullOrEmpty(this.LayoutMode ))
                {
                    // Setting DialogResult closes the window only when it was opened with
                    // ShowDialog; LayoutMode then holds the button's Tag, for example "QA" or
                    // "PC".
                    this.DialogResult = true;
                }
            }
        }

        /// <summary>
        /// キャンセルボタンクリックイベント
        /// </summary>
        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// マウスドラッグ対応
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
