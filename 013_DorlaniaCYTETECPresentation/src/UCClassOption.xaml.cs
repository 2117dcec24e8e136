/*
 * Lets the user add, rename, delete and reset classes stored as class elements, each with name and
 * directory attributes, in classlist.xml under the temporary data folder. LoadSettingData must be
 * called first: it fixes the file path, loads the document and fills the list box, whose items
 * hold the name as content and the directory as Tag. Each edit reloads the file, changes the
 * in-memory document, then calls saveClassList. That writes the file back, sets IsClassChanged on
 * the hosting OptionWindow and rebuilds the list with the edited class selected. Delete and reset
 * ask for confirmation first and may close the book window that has the class open.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using Dorlania.CYTETEC.Presentation.Classes;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// クラスの管理(OptionWindowが一時フォルダに用意したclasslist.xmlを編集する)
    /// </summary>
    public partial class UCClassOption : UserControl
    {
        private BookSettingData bookSettingData;
        private XmlDocument classListDocument;
        private string classListFilePath;

        public UCClassOption()
        {
            this.InitializeComponent();
            // Before LoadSettingData runs, the path is null and nothing is selected, so every
            // button starts disabled, including New.
            this.changeButtonState();
        }

        /// <summary>
        /// 一時フォルダのクラスリストを読み込んで一覧に表示する
        /// </summary>
        public void LoadSettingData(BookSettingData bookSettingData)
        {
            this.bookSettingData = bookSettingData;
            this.classListFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.TempDataPath, "classlist.xml");
            this.loadClassList();
            this.refreshClassList(null);
        }

        /// <summary>
        /// OptionWindowが保存時に一時ファイルを書き換えるため、編集の前に毎回読み直す
        /// </summary>
        private bool loadClassList()
        {
            // The document is cleared first so that a failed load leaves it null. Any exception,
            // including a missing or malformed file, shows a warning and returns false.
            this.classListDocument = null;
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(this.classListFilePath);
                this.classListDocument = document;
                return true;
            }
            catch
            {
                MessageBoxEx.Show(Window.GetWindow(this), "クラス情報の取得に失敗しました", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                return false;
            }
        }

        private void refreshClassList(string selectDirectory)
        {
            this.listBoxClass.Items.Clear();
            if (this.classListDocument != null)
            {
                // Only class elements directly under /presentation/classes are listed. A missing
                // attribute gives an empty string for the content or the Tag.
                foreach (XmlElement element in this.classListDocument.SelectNodes("/presentation/classes/class"))
                {
                    ListBoxItem item = new ListBoxItem();
                    item.Content = element.GetAttribute("name");
                    item.Tag = element.GetAttribute("directory");
                    this.listBoxClass.Items.Add(item);
                    // The item whose directory matches selectDirectory is selected again, so the
                    // class just edited stays selected after the list is rebuilt. Passing null
                    // selects nothing.
                    if (selectDirectory != null && selectDirectory == (string)item.Tag)
                    {
                        item.IsSelected = true;
                    }
                }
            }
            this.changeButtonState();
        }

        private XmlElement getSelectedClass()
        {
            ListBoxItem item = this.listBoxClass.SelectedItem as ListBoxItem;
            // The file is reloaded before the lookup, so the element returned belongs to the fresh
            // document, and any change made to it is what saveClassList later writes.
            if (item == null || !this.loadClassList())
            {
                return null;
            }
            // The directory held in the item's Tag goes through SingleQuoteConvert to form the
            // literal in the XPath predicate, so the class is matched by directory, not by name.
            // If no class matches, null is returned.
            return this.classListDocument.SelectSingleNode("/presentation/classes/class[@directory =" + Dorlania.CYTETEC.Common.Xml.Element.SingleQuoteConvert((string)item.Tag) + "]") as XmlElement;
        }

        private void changeButtonState()
        {
            bool isSelected = this.listBoxClass.SelectedItem != null;
            // New depends only on LoadSettingData having set the path. Rename, delete and reset
            // need a selected item.
            this.buttonNew.IsEnabled = this.classListFilePath != null;
            this.buttonRename.IsEnabled = isSelected;
            this.buttonDelete.IsEnabled = isSelected;
            this.buttonReset.IsEnabled = isSelected;
        }

        /// <summary>
        /// 編集したクラスリストを一時フォルダに書き戻し、OptionWindowに変更を知らせる
        /// (データフォルダへの反映はOptionWindowが保存の確認後に行う)
        /// </summary>
        private void saveClassList(string selectDirectory)
        {
            // A failed save only shows a warning. IsClassChanged is still set, and the list is
            // still rebuilt from the in-memory document.
            if (!Dorlania.CYTETEC.Presentation.Common.Xml.Document.Save(this.classListDocument, this.classListFilePath))
            {
                MessageBoxEx.Show(Window.GetWindow(this), "クラス情報の保存に失敗しました", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel);
            }
            OptionWindow optionWindow = Window.GetWindow(this) as OptionWindow;
            if (optionWindow != null)
            {
                optionWindow.IsClassChanged = true;
            }
            this.refreshClassList(selectDirectory);
        }

        /// <summary>
        /// 本のウィンドウで開いているクラスをリセット・削除する前に、本のウィンドウを閉じる
        /// (閉じるときに一時フォルダの書き込みが保存先に戻されるため)
        /// </summary>
        /// <returns>閉じるのをキャンセルした場合 false</returns>
        private bool closeOpenClass(XmlElement element, string operation)
        {
            Window optionWindow = Window.GetWindow(this);
            PresenWindow presenWindow = optionWindow.Owner as PresenWindow;
            // The book window needs closing only when it is the owner and has this class's
            // directory selected. In every other case the method returns true right away.
            if (presenWindow == null || presenWindow.BookSettingData.SelectClassDirectoryName != element.GetAttribute("directory"))
            {
                return true;
            }
            // CloseWindow receives the question text. A null result is treated as a cancel and
            // stops the delete or reset.
            if (presenWindow.CloseWindow("「" + element.GetAttribute("name") + "」を" + operation + "するには現在開いているクラスを一旦閉じる必要があります。" + Environment.NewLine + Environment.NewLine + "このクラスで書き込んだデータを保存しますか？") == null)
            {
                return false;
            }

            // WPFは所有者と一緒に所有されたウィンドウを閉じるため、切り離してメインウィンドウにしてから閉じる
            optionWindow.Owner = null;
            optionWindow.ShowInTaskbar = true;
            InitializePresentation.AppClass.MainWindow = optionWindow;
            presenWindow.Close();
            return true;
        }

        private void listBoxClass_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.changeButtonState();
        }

        private void buttonNew_Click(object sender, RoutedEventArgs e)
        {
            // The file is reloaded so the dialog works on the current document rather than a stale
            // copy.
            if (!this.loadClassList())
            {
                return;
            }
            InputClassNameWindow inputClassNameWindow = new InputClassNameWindow(this.bookSettingData, this.classListDocument);
            inputClassNameWindow.Owner = Window.GetWindow(this);
            if (inputClassNameWindow.ShowDialog() == true)
            {
                // The last class element is taken as the one just added, and its directory is used
                // to select it in the rebuilt list. If there is no class element, null is passed
                // and nothing is selected.
                XmlElement newClass = this.classListDocument.SelectSingleNode("/presentation/classes/class[last()]") as XmlElement;
                this.saveClassList(newClass == null ? null : newClass.GetAttribute("directory"));
            }
        }

        private void buttonRename_Click(object sender, RoutedEventArgs e)
        {
            XmlElement element = this.getSelectedClass();
            if (element == null)
            {
                return;
            }
            // The current name is passed as the third argument. After OK, the document is saved
            // and the class is selected again by the directory read after the dialog closes.
            InputClassNameWindow inputClassNameWindow = new InputClassNameWindow(this.bookSettingData, this.classListDocument, element.GetAttribute("name"));
            inputClassNameWindow.Owner = Window.GetWindow(this);
            if (inputClassNameWindow.ShowDialog() == true)
            {
                this.saveClassList(element.GetAttribute("directory"));
            }
        }

        private void buttonDelete_Click(object sender, RoutedEventArgs e)
        {
            XmlElement element = this.getSelectedClass();
            if (element == null)
            {
                return;
            }
            // The steps run in a fixed order: confirm, close the open class if needed, and only
            // then remove the element. Cancelling at either of the first two steps leaves the file
            // unchanged.
            if (MessageBoxEx.Show(Window.GetWindow(this), "「" + element.GetAttribute("name") + "」を削除します。\n\nこのクラスで書き込んだデータもすべて削除されます。\n\nよろしいですか？", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Cancel) != MessageBoxResult.Yes)
            {
                return;
            }
            if (!this.closeOpenClass(element, "削除"))
            {
                return;
            }
            element.ParentNode.RemoveChild(element);
            // Null is passed because the removed class can no longer be selected.
            this.saveClassList(null);
        }

        private void buttonReset_Click(object sender, RoutedEventArgs e)
        {
            XmlElement element = this.getSelectedClass();
            if (element == null)
            {
                return;
            }
            if (MessageBoxEx.Show(Window.GetWindow(this), "「" + element.GetAttribute("name") + "」で書き込んだデータをリセットします。\n\nよろしいですか？", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Cancel) != MessageBoxResult.Yes)
            {
                return;
            }
            if (!this.closeOpenClass(element, "リセット"))
            {
                return;
            }
            // OptionWindowの保存時にreset属性のクラスのファイルが削除される
            element.SetAttribute("reset", "True");
            // The class stays in the list, now carrying reset="True", and is selected again.
            this.saveClassList(element.GetAttribute("directory"));
        }
    }
}
