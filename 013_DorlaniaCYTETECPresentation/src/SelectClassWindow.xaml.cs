/*
 * Shows the saved class list so the user can pick a class, then hands off to the book list window.
 * On load it reads the class list XML from the data save folder and binds its class nodes to the
 * list box. If the file is missing, it first writes a new document with an empty classes element.
 * Choosing a class writes its name and directory into the shared BookSettingData, copies the class
 * folder into the temp data folder and creates a lock file in the class folder. It then makes the
 * book list window the application's main window before closing this one.
 */
using System;
using System.IO;
using System.Windows;
using System.Xml;

using Dorlania.CYTETEC.Presentation.Classes;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// SelectClassWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectClassWindow : Window
    {
        /// <summary>
        /// 本の設定情報。
        /// </summary>
        private BookSettingData bookSettingData;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="bookSettingData">本の設定情報</param>
        public SelectClassWindow(BookSettingData bookSettingData)
        {
            InitializeComponent();
            this.bookSettingData = bookSettingData;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The return value is ignored here, because on failure the warning has already been
            // shown and ItemsSource is left unset.
            this.CheckClassListFile();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // 書籍一覧に移らずに閉じた場合は、アプリケーションを終了する
            if (InitializePresentation.AppClass.MainWindow == this)
            {
                // MoveBookList makes the book list the main window before it calls Close, so this
                // shutdown runs only when this window is closed some other way.
                InitializePresentation.AppClass.Shutdown();
            }
        }

        /// <summary>
        /// クラスリストファイル(classlist.xml)を読み込み、クラスの一覧に表示します。ファイルがない場合は作成します。
        /// </summary>
        /// <returns>読み込めなかった場合 false</returns>
        public bool CheckClassListFile()
        {
            string classListFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.DataSavePath, ConstMembers.SystemFileList.ClassListFile);
            try
            {
                XmlDocument classListDocument = new XmlDocument();
                if (File.Exists(classListFilePath))
                {
                    classListDocument.Load(classListFilePath);
                }
                else
                {
                    // A missing file is written to disk right away, so the next start loads it
                    // instead of building it again.
                    XmlElement presentationElement = Common.Xml.Document.CreatePresentationDocument(classListDocument);
                    presentationElement.AppendChild(classListDocument.CreateElement(ConstMembers.XmlElementName.Classes));
                    if (!Common.Xml.Document.Save(classListDocument, classListFilePath))
                    {
                        // A failed save is turned into an exception so that it reaches the same
                        // catch as a load or parse error.
                        throw new IOException();
                    }
                }

                // The list items are the XmlNode results themselves, which MoveBookList later
                // casts back to XmlElement to read the name and directory attributes.
                this.listBoxClass.ItemsSource = classListDocument.SelectNodes(ConstMembers.XmlXpathList.ClassElementPath);
                return true;
            }
            catch
            {
                // Any failure, whether reading, parsing, creating or saving, ends here with a
                // warning and false.
                MessageBoxEx.Show(this, "クラス情報の取得に失敗しました", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                return false;
            }
        }

        /// <summary>
        /// 選択したクラス(選択がない場合は全クラス共通)の書籍一覧を開きます。
        /// </summary>
        /// <returns>書籍一覧を開けなかった場合 false</returns>
        public bool MoveBookList()
        {
            // With no selection the cast yields null, and the common class name and directory are
            // used instead.
            XmlElement classElement = this.listBoxClass.SelectedItem as XmlElement;
            if (classElement != null)
            {
                this.bookSettingData.SelectClassName = classElement.GetAttribute("name");
                this.bookSettingData.SelectClassDirectoryName = classElement.GetAttribute("directory");
            }
            else
            {
                this.bookSettingData.SelectClassName = ConstMembers.SystemDefaultValueList.ClassCommonName;
                this.bookSettingData.SelectClassDirectoryName = ConstMembers.SystemDefaultValueList.ClassCommonDirectoryName;
            }

            // 保存先のクラスのフォルダーを一時フォルダーに写してから開く
            string classFolderPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.DataSavePath, this.bookSettingData.SelectClassDirectoryName);
            // Both paths use the same directory name, so the temp folder mirrors the saved class
            // folder.
            string tempClassFolderPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.TempDataPath, this.bookSettingData.SelectClassDirectoryName);
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(classFolderPath);
                DirectoryInfo tempDirectoryInfo = new DirectoryInfo(tempClassFolderPath);
                if (!directoryInfo.Exists)
                {
                    // A new class folder starts empty, so nothing is copied and the temp folder is
                    // left untouched.
                    directoryInfo.Create();
                }
                else
                {
                    // The temp copy is cleared before copying, so files no longer in the saved
                    // folder do not linger in temp.
                    Dorlania.CYTETEC.Presentation.Common.IO.Directory.DeleteFiles(tempDirectoryInfo, false);
                    Dorlania.CYTETEC.Presentation.Common.IO.Directory.CopyDirectory(directoryInfo, tempDirectoryInfo);
                    Dorlania.CYTETEC.Presentation.Common.IO.Directory.RemoveAttribute(tempDirectoryInfo);
                }
            }
            catch
            {
                // Returning here skips the lock file and the window switch, so the user stays on
                // this window.
                MessageBoxEx.Show(this, "クラスの保存フォルダを作成できませんでした。", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                return false;
            }

            // クラスのフォルダーを使用中にする
            Common.Check.LockCheck.CreateLockFile(classFolderPath);

            ChangeBookWindow changeBookWindow = new ChangeBookWindow(this.bookSettingData);
            changeBookWindow.buttonCancel.Visibility = Visibility.Collapsed;
            if (changeBookWindow.Height > InitializePresentation.ScreenHeight)
            {
                // An oversized window falls back to its minimum, e.g. a height of 900 on a
                // 768-pixel screen becomes MinHeight.
                changeBookWindow.Height = changeBookWindow.MinHeight;
            }

            if (changeBookWindow.Width > InitializePresentation.ScreenWidth)
            {
                changeBookWindow.Width = changeBookWindow.MinWidth;
            }

            // 書籍一覧を閉じるとアプリケーションが終了するように、書籍一覧をメインウィンドウにする
            InitializePresentation.AppClass.MainWindow = changeBookWindow;
            changeBookWindow.Show();
            // MainWindow was already switched, so Window_Closed sees a different main window and
            // does not shut down.
            this.Close();

            return true;
        }

        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            // Unlike a double-click, OK also works with no selection and opens the common class
            // book list.
            this.MoveBookList();
        }

        private void listBoxClass_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.listBoxClass.SelectedItem != null)
            {
                this.MoveBookList();
            }
        }

        private void buttonOption_Click(object sender, RoutedEventArgs e)
        {
            // オプション画面を閉じると Window_Closing で有効に戻る
            OptionWindow optionWindow = new OptionWindow(this.bookSettingData);
            optionWindow.Owner = this;
            // Show is modeless, so disabling this window is what blocks input to it while the
            // options window is open.
            this.IsEnabled = false;
            optionWindow.Show();
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }
    }
}
