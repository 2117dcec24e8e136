/*
 * Lets the user type a class name and then either adds a new class element to the supplied
 * class-list XML or renames an existing one, depending on which constructor was used. The write
 * button and the Enter key in the text box both run the same validation and write path. That path
 * checks length, whitespace, a reserved name and duplicates before it touches the XML. The
 * XmlDocument passed in is edited in place, so the caller sees the change, but this window does
 * not save it. DialogResult is true after a change and false when an edited name is left
 * unchanged.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Common;
using Dorlania.CYTETEC.Presentation.Common.Class;
using Dorlania.CYTETEC.Common.Xml;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// InputClassNameWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class InputClassNameWindow : Window
    {
        /// <summary>
        /// Caller's class list, searched for duplicates and modified in place by registerClassName.
        /// </summary>
        private XmlDocument classListXmlDoc;
        private BookSettingData bookSettingData;
        /// <summary>
        /// Name being edited; it stays null in create mode, where it is never read because
        /// isNewData short-circuits the comparison and selects the other branch.
        /// </summary>
        private string defaultClassName;
        /// <summary>
        /// Selects create (true) or rename (false) behaviour in registerClassName.
        /// </summary>
        private bool isNewData;

        /// <summary>
        /// クラス名の新規作成
        /// </summary>
        public InputClassNameWindow(BookSettingData bookSettingData, XmlDocument classList)
        {
            this.InitializeComponent();

            this.isNewData = true;

            this.classListXmlDoc = classList;
            this.bookSettingData = bookSettingData;
        }

        /// <summary>
        /// クラス名の編集
        /// </summary>
        public InputClassNameWindow(BookSettingData bookSettingData, XmlDocument classList, string className)
        {
            // isNewData is left at its default of false here, which is what puts registerClassName
            // into rename mode.
            this.InitializeComponent();

            this.classListXmlDoc = classList;
            this.bookSettingData = bookSettingData;

            this.defaultClassName = className;

            // Because the box is prefilled, pressing the button straight away hits the
            // unchanged-name case and closes with DialogResult false.
            this.textBoxClassName.Text = this.defaultClassName;

            this.buttonWrite.Content = "変更する";
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.textBoxClassName.Focus();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Returns focus to the owner window after this dialog closes, if an owner was set.
            if (this.Owner != null)
            {
                this.Owner.Activate();
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void buttonWrite_Click(object sender, RoutedEventArgs e)
        {
            this.registerClassName();
        }

        private void textBoxClassName_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter submits the same way as the write button.
            if (e.Key == Key.Return)
            {
                this.registerClassName();
            }
        }


        /// <summary>
        /// 入力されたクラス名をクラスリストに追加する
        /// </summary>
        private void registerClassName()
        {
            // Empty text does nothing at all and shows no message.
            if (! string.IsNullOrEmpty(this.textBoxClassName.Text))
            {
                string sClassName = this.textBoxClassName.Text;

                // クラス名に入力された文字数をチェック
                if (sClassName.Length > 50)
                {
                    // 入力文字数をオーバーしていた場合

                    // メッセージ表示
                    MessageBoxEx.Show(this,
                        "入力されたクラス名が長すぎます。" + "\n\n" +
                        "クラス名は50文字までにしてください。");

                    return;
                }
                else if (string.IsNullOrWhiteSpace(sClassName))
                {
                    // 空白のみの場合
                    MessageBoxEx.Show(this,
                        "空白のみのクラス名は作成できません。");

                    // Only text of 1 to 50 characters that is all whitespace, such as three
                    // spaces, ends here.
                    return;
                }
                else if (sClassName == "(全クラス共通)")
                {
                    // 共通と入力されていた場合

                    // メッセージ表示
                    MessageBoxEx.Show(this,
                        "このクラス名は使用できません。");

                    // The reserved label tested above cannot be used as a real class name.
                    return;
                }
                else
                {
                    // 名前が変更されていない場合
                    if (isNewData == false && this.defaultClassName.Equals(sClassName) == true)
                    {
                        // Keeping the same name is treated as a cancel rather than a duplicate
                        // error. The search below would otherwise report it, because the class
                        // already exists under that name.
                        this.DialogResult = false;
                        this.Close();

                        return;
                    }

                    // シングルクォートを変換する
                    string escape = CYTETEC.Common.Xml.Element.SingleQuoteConvert(sClassName);

                    // 同名のクラスがリストにあるか検索
                    XmlNode classNode = this.classListXmlDoc.SelectSingleNode("/presentation/classes/class[@name =" + escape + "]");

                    // The query above appends the converted name straight after '=' with no
                    // surrounding quotes, so SingleQuoteConvert's result must itself be a complete
                    // XPath string literal.
                    if (classNode != null)
                    {
                        // 重複あり

                        // メッセージ表示
                        MessageBoxEx.Show(this,
                            "既に作成されているクラス名です。");
                    }
                    else
                    {
                        // 重複なし

                        string directoryName = "";
                        // Runs in both modes. directoryName is filled by reference but is used
                        // only when a new element is created, and an empty returned path stops
                        // here with no further message from this method.
                        string newPath = ClassData.CheckNewClassDirectory(this.classListXmlDoc, ref directoryName);

                        if (string.IsNullOrEmpty(newPath))
                        {
                            return;
                        }

                        try
                        {
                            if (this.isNewData == true)
                            {
                                // If the classes container is missing, no element is added, yet
                                // the dialog still reports success below.
                                XmlNode classListNode = this.classListXmlDoc.SelectSingleNode("/presentation/classes");

                                if (classListNode != null)
                                {
                                    XmlElement newClassElement = this.classListXmlDoc.CreateElement("class");

                                    newClassElement.SetAttribute("name", sClassName);
                                    newClassElement.SetAttribute("directory", directoryName);
                                    newClassElement.SetAttribute("readonly", "False");

                                    classListNode.AppendChild(newClassElement);
                                }
                            }
                            else
                            {
                                // クラスの名前を書き換える
                                string defaultEscape = CYTETEC.Common.Xml.Element.SingleQuoteConvert(this.defaultClassName);
                                // Looks up the element by its old name, converted the same way as
                                // the new one. If none is found, nothing is renamed but
                                // DialogResult is still set to true.
                                XmlElement classElement = this.classListXmlDoc.SelectSingleNode(
                                    "/presentation/classes/class[@name =" + defaultEscape + "]") as XmlElement;

                                if (classElement != null)
                                {
                                    classElement.SetAttribute("name", sClassName);
                                }
                            }

                            this.DialogResult = true;
                            this.Close();
                        }
                        catch
                        {
                            // メッセージ表示
                            MessageBoxEx.Show(this,
                                "クラス名の作成・変更に失敗しました。" + "\n\n" +
                                "クラスデータの保存フォルダを開いていないかご確認ください。" + "\n\n" +
                                "解決しない場合はパソコンを一旦再起動してから再度お試しください。",
                                MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel,
                                "OK", "はい", "いいえ", "キャンセル", "");
                        }
                    }
                }
            }
        }
    }
}
