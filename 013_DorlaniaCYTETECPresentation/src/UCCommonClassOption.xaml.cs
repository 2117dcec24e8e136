/*
 * A settings panel in the option window with two actions on the data shared by all classes:
 * switching to that common class, and deleting its saved files from the "class0" folder under the
 * data save path. Both actions first ask an owning PresenWindow to close, offering to save, and
 * stop if CloseWindow returns null. If it does close, the option window is detached from it and
 * made the application's main window before the presentation window closes. The switch then
 * prepares the presentation system and moves the option window to its book list.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

using System.IO;
using Dorlania.CYTETEC.Common.IO;

using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Common.IO;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCCommonClassOption.xaml の相互作用ロジック
    /// </summary>
    public partial class UCCommonClassOption : UserControl
    {
        #region メンバー定義
            /// <summary>
            /// Set when the control loads, from the window that hosts it. Both click handlers use
            /// it to detach that window from the presentation window.
            /// </summary>
            private OptionWindow ownerOptionWindow = null;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UCCommonClassOption()
        {
            this.InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.ownerOptionWindow = Window.GetWindow(this) as OptionWindow;
        }

        private void buttonAllClass_Click(object sender, RoutedEventArgs e)
        {
            OptionWindow optionWindow = Window.GetWindow(this) as OptionWindow;
            if (optionWindow.Owner != null)
            {
                PresenWindow presenWindow = optionWindow.Owner as PresenWindow;
                if (presenWindow != null)
                {
                    // A null result from CloseWindow means the user cancelled, so nothing is
                    // switched.
                    if (presenWindow.CloseWindow("現在開いているクラスを共通クラス用に切り替える必要があります。" + Environment.NewLine + Environment.NewLine + "このクラスで書き込んだデータを保存しますか？") == null)
                    {
                        return;
                    }

                    // WPF closes owned windows together with their owner, so the owner link is
                    // cleared before presenWindow.Close().
                    this.ownerOptionWindow.Owner = null;
                    this.ownerOptionWindow.ShowInTaskbar = true;
                    InitializePresentation.AppClass.MainWindow = this.ownerOptionWindow;
                    presenWindow.Close();
                }
            }

            // Runs whether or not a presentation window had to be closed first.
            InitializePresentation.PreparPresenSystem(false);
            optionWindow.MoveBookList();
        }

        private void buttonAllClassReset_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult resultAllSelected = MessageBoxEx.Show(Window.GetWindow(this), "全クラス共通データをリセットします。\n\nよろしいですか？", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
            // Only an explicit No stops the reset. Any other result carries on.
            if (resultAllSelected == MessageBoxResult.No)
            {
                return;
            }

            Window window = Window.GetWindow(this);
            if (window != null)
            {
                PresenWindow presenWindow = window.Owner as PresenWindow;
                if (presenWindow != null)
                {
                    if (presenWindow.CloseWindow("全クラス共通データをリセットするには現在開いているクラスを一旦閉じる必要があります。" + Environment.NewLine + Environment.NewLine + "このクラスで書き込んだデータを保存しますか？") == null)
                    {
                        return;
                    }

                    this.ownerOptionWindow.Owner = null;
                    this.ownerOptionWindow.ShowInTaskbar = true;
                    InitializePresentation.AppClass.MainWindow = this.ownerOptionWindow;
                    presenWindow.Close();
                }
            }

            // The common data lives in the "class0" folder under DataSavePath.
            string commonClassDir = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.DataSavePath, "class0");
            DirectoryInfo commonClassDirInfo = new DirectoryInfo(commonClassDir);
            try
            {
                //全て削除
                if (commonClassDirInfo.Exists)
                {
                    Dorlania.CYTETEC.Presentation.Common.IO.Directory.DeleteFiles(commonClassDirInfo, false);
                }


                MessageBoxEx.Show(Window.GetWindow(this), "全クラス共通データをリセットしました。");
            }
            catch
            {
                MessageBoxEx.Show(Window.GetWindow(this), "全クラス共通データをリセットに失敗しました。", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
            }
        }
    }
}
