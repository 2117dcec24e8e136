/*
 * Dialog for converting a file that lets the user pick a layout mode and, when importing, a class.
 * The one-argument constructor only shows the file name, with import disabled and the class list
 * hidden. The other fills the class combo box. Pressing an import button whose Tag is set records
 * the Tag and the class index, then sets DialogResult to true to end the dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// SelectTmxImageWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectTmxImageWindow : Window
    {
        /// <summary>
        /// 選択されたレイアウトモード（Block/Problem/Answer/TM）
        /// </summary>
        public string LayoutMode { get; private set; }

        /// <summary>
        /// 選択されたクラス番号（0:全体）
        /// </summary>
        public int SelectClass { get; private set; }

        /// <summary>
        /// 取り込み選択を無効にして表示する
        /// </summary>
        /// <param name="targetFilePath">変換対象ファイルのパス</param>
        public SelectTmxImageWindow(string targetFilePath)
        {
            InitializeComponent();

            // With the import panel disabled, LayoutMode and SelectClass stay unset and only
            // cancel remains.
            this.stackPanelImport.IsEnabled = false;
            this.comboBoxClass.Visibility = Visibility.Collapsed;
            this.textBlockImportFileName.Text = System.IO.Path.GetFileName(targetFilePath);
        }

        /// <summary>
        /// 取り込みモードとクラスを選択して表示する
        /// </summary>
        /// <param name="bookSettingData">システム設定情報</param>
        /// <param name="targetFilePath">変換対象ファイルのパス</param>
        /// <param name="importDirectory">展開先ディレクトリ</param>
        /// <param name="totalClassCount">クラス数</param>
        public SelectTmxImageWindow(BookSettingData bookSettingData, string targetFilePath, string importDirectory, int totalClassCount)
        {
            InitializeComponent();

            this.textBlockImportFileName.Text = System.IO.Path.GetFileName(targetFilePath);

            this.comboBoxClass.Items.Add("全体");
            // For example, 3 classes gives 全体, 1組, 2組, 3組, so each index equals its class number.
            for (int i = 1; i <= totalClassCount; i++)
            {
                this.comboBoxClass.Items.Add(string.Format("{0}組", i));
            }
            this.comboBoxClass.SelectedIndex = 0;
            if (totalClassCount <= 1)
            {
                // With zero or one class the combo box is hidden but index 0 stays selected, so
                // SelectClass becomes 0.
                this.comboBoxClass.Visibility = Visibility.Collapsed;
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            //親ウィンドウを再アクティブ
            if (this.Owner != null)
            {
                this.Owner.Activate();
            }
        }

        private void stackPanelImport_Click(object sender, RoutedEventArgs e)
        {
            // The click bubbles up from the panel's buttons; e.Source is the button pressed, and
            // sources that are not buttons or have no Tag are ignored.
            var button = e.Source as Button;
            if (button == null || button.Tag == null)
            {
                return;
            }

            this.LayoutMode = button.Tag.ToString();
            // An index of -1, meaning nothing is selected, is mapped to 0.
            this.SelectClass = this.comboBoxClass.SelectedIndex > 0 ? this.comboBoxClass.SelectedIndex : 0;
            this.DialogResult = true;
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
