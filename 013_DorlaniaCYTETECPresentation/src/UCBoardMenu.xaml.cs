/*
 * Builds a menu bar of buttons in a WPF user control that opens related board files next to the
 * file currently shown. The five fixed buttons are created once in the constructor, and
 * InitializeControl then stores its inputs and calls LoadMenuData and SetButton in that order.
 * LoadMenuData fills the panel: first it adds one button per "additionalboard" element, then the
 * fixed buttons. SetButton works out the fixed buttons' sibling paths from the stem file name.
 * Every click ends in boardOpen, which picks an opener from the owning window and, for the extra
 * buttons, from the kind stored in the button's Tag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Dorlania.CYTETEC.Common;
using Dorlania.CYTETEC.Presentation.Common.IO;
using System.IO;
using System.Windows.Resources;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// 部品メニューのユーザーコントロールクラス
    /// </summary>
    public partial class UCBoardMenu : UserControl
    {
        #region メンバー変数

        /// <summary>
        /// デフォルトインフォメーションタグの要素
        /// </summary>
        private System.Xml.XmlElement contentInformation;

        /// <summary>
        /// Dialogのファイルパス
        /// </summary>
        private string dialogFilePath;

        /// <summary>
        /// Scriptファイルのパス
        /// </summary>
        private string scriptFilePath;

        /// <summary>
        /// Questionファイルのパス
        /// </summary>
        private string questionFilePath;

        /// <summary>
        /// Answerファイルのパス
        /// </summary>
        private string answerFilePath;

        /// <summary>
        /// 日本語ファイルのパス
        /// </summary>
        private string japaneseFilePath;

        /// <summary>
        /// Dialogのボタン
        /// </summary>
        Button buttonDialog;

        /// <summary>
        /// Scriptのボタン
        /// </summary>
        Button buttonScript;

        /// <summary>
        /// Questionのボタン
        /// </summary>
        Button buttonQuestion;

        /// <summary>
        /// Answerのボタン
        /// </summary>
        Button buttonAnswer;

        /// <summary>
        /// 日本語のボタン
        /// </summary>
        Button buttonJapanese;

        /// <summary>
        /// メニューを表示しているファイルのの「countents.xml file」の「content」に保持されているタグ「bookmenu」の値。</br>
        /// bookmenu=1の場合、ファイルタイトル、ページ番号以外のメニュー表示なし。
        /// </summary>
        private BookSettingData bookSettingData;

        /// <summary>
        /// 自ウィンドウで開く追加部品ボタンのクリック時イベント
        /// </summary>
        public RoutedEventHandler MenuButtonClick;

        #endregion

        #region プロパティ

        #region StemFileNameプロパティ

        /// <summary>
        /// all_stem.swfファイルのパス
        /// </summary>
        public string StemFileName { get; set; }

        #endregion

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UCBoardMenu()
        {
            // Loads the XAML part of the control, which defines wrapPanelSubMenu, so it has to run
            // before any method that fills the panel.
            InitializeComponent();

            // The fixed buttons are built in code and kept in fields, so the same instances are
            // reused each time LoadMenuData rebuilds the panel. They use the same 10,5,10,5
            // padding as the extra buttons, and they carry no Tag, which keeps AdjustEnableSubMenu
            // from touching them.
            buttonDialog = new Button();
            buttonDialog.Padding = new System.Windows.Thickness(10, 5, 10, 5);
            buttonDialog.Content = "Dialog";
            buttonDialog.Click += new RoutedEventHandler(buttonDialogForEnglish_Click);

            buttonScript = new Button();
            buttonScript.Padding = new System.Windows.Thickness(10, 5, 10, 5);
            buttonScript.Content = "Script";
            buttonScript.Click += new RoutedEventHandler(buttonScriptForEnglish_Click);

            buttonQuestion = new Button();
            buttonQuestion.Padding = new System.Windows.Thickness(10, 5, 10, 5);
            buttonQuestion.Content = "Question";
            buttonQuestion.Click += new RoutedEventHandler(buttonQuestionForEnglish_Click);

            buttonAnswer = new Button();
            buttonAnswer.Padding = new System.Windows.Thickness(10, 5, 10, 5);
            buttonAnswer.Content = "Answer";
            buttonAnswer.Click += new RoutedEventHandler(buttonAnswerForEnglish_Click);
            
            buttonJapanese = new Button();
            buttonJapanese.Padding = new System.Windows.Thickness(10, 5, 10, 5);
            buttonJapanese.Content = "和訳";
            buttonJapanese.Click += new RoutedEventHandler(buttonJapanese_Click);
        }

        #endregion

        #region メソッド

        #region InitializeControlメソッド

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="bookSettingData">「countents.xml file」の「content」に保持されているタグ。</param>
        /// <param name="stemFileName">ファイル名</param>
        /// <param name="contentInformation">「countents.xml file」の「metadata」要素に保持されているタグ「bookmenu」</param>
        public void InitializeControl(BookSettingData bookSettingData, string stemFileName, System.Xml.XmlElement contentInformation = null)
        {
            // All three values are stored before the two calls below because both calls read them.
            // LoadMenuData must also run before SetButton: SetButton ends in AdjustEnableSubMenu,
            // which walks the buttons that LoadMenuData has just put in the panel. MenuButtonClick
            // has to be assigned before this method is called, or the "self" buttons will not use
            // it.
            this.bookSettingData = bookSettingData;

            this.StemFileName = stemFileName;
            this.contentInformation = contentInformation;

            LoadMenuData();
            SetButton();
        }

        #endregion

        #region メニューデータ関係のメソッド

        #region LoadMenuDataメソッド

        public void LoadMenuData()
        {
            // Clearing first detaches the reused fixed buttons. A WPF element can only have one
            // logical parent, so adding them again without this would fail, and the extra buttons
            // from an earlier call would also pile up.
            wrapPanelSubMenu.Children.Clear();

            // With no content information, only the five fixed buttons end up in the panel.
            if (contentInformation != null)
            {
                // Relative paths of non-common boards are resolved against the folder of the stem
                // file.
                string directoryPath = System.IO.Path.GetDirectoryName(this.StemFileName);

                System.Xml.XmlNodeList additionalBoards = contentInformation.SelectNodes("additionalboard");
                if (additionalBoards != null)
                {
                    string path = null;
                    string kind = null;
                    string isCommon = null;
                    string linkTarget = null;
                    Button button = null;

                    foreach (System.Xml.XmlElement additionalBorad in additionalBoards)
                    {
                        path = additionalBorad.GetAttribute("path");
                        kind = additionalBorad.GetAttribute("kind");
                        isCommon = additionalBorad.GetAttribute("iscommon");
                        linkTarget = additionalBorad.GetAttribute("linktarget");

                        // An element with an empty or missing path attribute gets no button.
                        // GetAttribute returns an empty string for a missing attribute.
                        if (!string.IsNullOrEmpty(path))
                        {
                            // The comparison ignores case, so "true", "True" and "TRUE" all
                            // resolve the path against the book's content directory rather than
                            // the stem file's folder.
                            if (string.Compare(isCommon, bool.TrueString, true) == 0)
                            {
                                path = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new string[] { bookSettingData.ContentDirectoryPath, path });
                            }
                            else
                            {
                                path = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new string[] { directoryPath, path });
                            }

                            // The button is only created when CombinePath returns a non-empty
                            // string.
                            if (!string.IsNullOrEmpty(path))
                            {
                                button = new Button();
                                button.Content = additionalBorad.GetAttribute("title");
                                // The Tag packs the resolved path and the kind as "path;kind", for
                                // example "dir/extra.html;html". boardOpen and AdjustEnableSubMenu
                                // split it on ';' and read index 0 as the path and index 1 as the
                                // kind.
                                button.Tag = string.Format("{0};{1}", path, kind);
                                // The button goes to the external handler only when one is set and
                                // linktarget is "self", compared without regard to case. Any other
                                // value, or no handler, sends the click to menuButton_Click, which
                                // opens the file through boardOpen.
                                if ((this.MenuButtonClick != null) && (string.Compare(linkTarget, "self", true) == 0))
                                {
                                    button.Click += new RoutedEventHandler(this.MenuButtonClick);
                                }
                                else
                                {
                                    button.Click += new RoutedEventHandler(menuButton_Click);
                                }
                                button.Padding = new System.Windows.Thickness(10, 5, 10, 5);

                                this.wrapPanelSubMenu.Children.Add(button);
                            }
                        }
                    }
                }
            }

            // The fixed buttons are added after all extra buttons, so they always sit at the end
            // of the panel.
            wrapPanelSubMenu.Children.Add(buttonDialog);
            wrapPanelSubMenu.Children.Add(buttonScript);
            wrapPanelSubMenu.Children.Add(buttonQuestion);
            wrapPanelSubMenu.Children.Add(buttonAnswer);
            wrapPanelSubMenu.Children.Add(buttonJapanese);
        }

        #endregion

        #region SetButtonメソッド

        /// <summary>
        /// ボタン類のセット
        /// </summary>
        public void SetButton()
        {
            string directoryPath = System.IO.Path.GetDirectoryName(StemFileName);
            string fileName = System.IO.Path.GetFileNameWithoutExtension(StemFileName);
            // A trailing "_swf" is removed from the base name so the sibling names are built from
            // the stem. For example, "lesson3_swf.swf" gives "lesson3", and the script file
            // becomes "lesson3_sc.swf". A "_swf" that is not at the end leaves the name unchanged.
            if (fileName.IndexOf("_swf") != -1)
            {
                if (fileName.IndexOf("_swf") == (fileName.Length - "_swf".Length))
                {
                    fileName = fileName.Substring(0, fileName.Length - "_swf".Length);
                }
            }

            // Each fixed button's path is the stem folder plus the base name with a fixed suffix:
            // _sc, _di, _qu, _an or _ja, each followed by ".swf". These paths are kept in fields
            // for the click handlers and for AdjustEnableMainMenu.
            scriptFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new string[] { directoryPath, fileName + "_sc.swf" });
            // Whether a button is shown depends only on whether CombinePath returned a non-empty
            // string. The same rule is repeated for each of the five buttons below.
            if (!string.IsNullOrEmpty(scriptFilePath))
            {
                this.buttonScript.Visibility = Visibility.Visible;
            }
            else
            {
                this.buttonScript.Visibility = Visibility.Collapsed;
            }

            dialogFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new string[] { directoryPath, fileName + "_di.swf" });
            if (!string.IsNullOrEmpty(dialogFilePath))
            {
                this.buttonDialog.Visibility = Visibility.Visible;
            }
            else
            {
                this.buttonDialog.Visibility = Visibility.Collapsed;
            }

            questionFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new string[] { directoryPath, fileName + "_qu.swf" });
            if (!string.IsNullOrEmpty(questionFilePath))
            {
                this.buttonQuestion.Visibility = Visibility.Visible;
            }
            else
            {
                this.buttonQuestion.Visibility = Visibility.Collapsed;
            }

            answerFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new string[] { directoryPath, fileName + "_an.swf" });
            if (!string.IsNullOrEmpty(answerFilePath))
            {
                this.buttonAnswer.Visibility = Visibility.Visible;
            }
            else
            {
                this.buttonAnswer.Visibility = Visibility.Collapsed;
            }

            japaneseFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new string[] { directoryPath, fileName + "_ja.swf" });
            if (!string.IsNullOrEmpty(japaneseFilePath))
            {
                this.buttonJapanese.Visibility = Visibility.Visible;
            }
            else
            {
                this.buttonJapanese.Visibility = Visibility.Collapsed;
            }

            // Runs last so the extra buttons are enabled or disabled against the StemFileName set
            // in InitializeControl.
            AdjustEnableSubMenu();
        }

        #endregion

        #region AdjustEnableSubMenuメソッド

        /// <summary>
        /// サブメニューの表示可否調整
        /// </summary>
        public void AdjustEnableSubMenu()
        {
            // The foreach casts every child to Button. This holds because LoadMenuData adds only
            // buttons to the panel.
            if (this.wrapPanelSubMenu.Children != null)
            {
                string buttonTag = null;
                string[] tagStrings = null;

                foreach (Button button in this.wrapPanelSubMenu.Children)
                {
                    // The fixed buttons have no Tag and are skipped, so only the extra buttons are
                    // adjusted here.
                    if (button.Tag != null)
                    {
                        buttonTag = button.Tag.ToString();
                        if (!string.IsNullOrEmpty(buttonTag))
                        {
                            tagStrings = buttonTag.Split(new char[] { ';' });

                            // A button is disabled when its path (index 0 of the Tag) equals the
                            // file currently shown, compared without regard to case, so the menu
                            // never offers to open the file already open.
                            button.IsEnabled = !(string.Compare(tagStrings.GetValue(0).ToString(), StemFileName, true) == 0);
                        }
                    }
                }
            }
        }

        #endregion

        #region AdjustEnableMainMenuメソッド

        /// <summary>
        /// メインメニューの表示可否調整
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        public void AdjustEnableMainMenu(string filePath)
        {
            // A null, empty or whitespace path leaves all five buttons as they were. Otherwise
            // each button is enabled again unless its path matches, so only the button for the
            // file now shown is disabled.
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                this.buttonDialog.IsEnabled = !(string.Compare(filePath, this.dialogFilePath, true) == 0);
                this.buttonScript.IsEnabled = !(string.Compare(filePath, this.scriptFilePath, true) == 0);
                this.buttonQuestion.IsEnabled = !(string.Compare(filePath, this.questionFilePath, true) == 0);
                this.buttonAnswer.IsEnabled = !(string.Compare(filePath, this.answerFilePath, true) == 0);
                this.buttonJapanese.IsEnabled = !(string.Compare(filePath, this.japaneseFilePath, true) == 0);
            }
        }

        #endregion

        #endregion

        #region ボタンのクリック時イベント関数

        /// <summary>
        /// Answerのボタンクリック時イベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティングイベント引数</param>
        private void buttonAnswerForEnglish_Click(object sender, RoutedEventArgs e)
        {
            // Called without hasKind, so boardOpen treats this path as a plain file. The other
            // four fixed handlers below do the same, each with its own path and a fixed English
            // title.
            boardOpen(this.answerFilePath, "Answer");
        }

        /// <summary>
        /// 日本語ボタンクリック時イベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティングイベント引数</param>
        private void buttonJapanese_Click(object sender, RoutedEventArgs e)
        {
            boardOpen(this.japaneseFilePath, "Japanese");
        }

        /// <summary>
        /// Dialogのボタンクリック時イベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティングイベント引数</param>
        private void buttonDialogForEnglish_Click(object sender, RoutedEventArgs e)
        {
            boardOpen(this.dialogFilePath, "Dialog");
        }

        /// <summary>
        /// Scriptのボタンクリック時イベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティングイベント引数</param>
        private void buttonScriptForEnglish_Click(object sender, RoutedEventArgs e)
        {
            boardOpen(this.scriptFilePath, "Script");
        }

        /// <summary>
        /// Questionのボタンクリック時イベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティングイベント引数</param>
        private void buttonQuestionForEnglish_Click(object sender, RoutedEventArgs e)
        {
            boardOpen(this.questionFilePath, "Question");
        }

        /// <summary>
        /// 部品を開く
        /// </summary>
        /// <param name="value">ファイルパス</param>
        /// <param name="title">タイトル</param>
        /// <param name="hasKind">各部品の種別</param>
        private void boardOpen(string value, string title, bool hasKind = false)
        {
            // The window is looked up from the parent element. If no window is found, the click
            // does nothing.
            Window parentWindow = Window.GetWindow(this.Parent);
            if (parentWindow != null)
            {
                // Read-only mode is taken from the two window types that expose it; any other
                // window opens files with isReadOnly false.
                bool isReadOnly = false;

                if (parentWindow is PresenTemplateWindow)
                { isReadOnly = ((PresenTemplateWindow)parentWindow).IsContentReadMode; }
                else if (parentWindow is MediaPlayerWindow)
                { isReadOnly = ((MediaPlayerWindow)parentWindow).IsReadOnly; }

                // The extra buttons pass their "path;kind" Tag as value and their caption as
                // title. The fixed buttons pass a bare path and take the else branch.
                if (hasKind)
                {
                    string[] tagStrings = value.Split(new char[] { ';' });
                    object selectValue = tagStrings.GetValue(1);
                    object selectFilePath = tagStrings.GetValue(0);

                    // Returns without opening anything when either part of the split Tag is
                    // missing.
                    if ((selectValue == null) || (selectFilePath == null))
                    {
                        return;
                    }
                    // The kind picks the opener. The opened window's title is built as "{parent
                    // title} -{title}-"; for example, a parent titled "Unit 1" and a button titled
                    // "Answer" give "Unit 1 -Answer-".
                    switch (selectValue.ToString())
                    {
                        case "file":
                            Dorlania.CYTETEC.Presentation.Common.IO.Open.OpenFile(selectFilePath.ToString(), parentWindow, this.bookSettingData, isReadOnly, string.Format("{0} -{1}-", parentWindow.Title, title));
                            break;

                        case "textview":
                            Dorlania.CYTETEC.Presentation.Common.IO.Open.OpenTextViewFile(selectFilePath.ToString(), parentWindow, this.bookSettingData, isReadOnly, string.Format("{0} -{1}-", parentWindow.Title, title));
                            break;

                        case "textviewVertical":
                            Dorlania.CYTETEC.Presentation.Common.IO.Open.OpenTextViewVerticalFile(selectFilePath.ToString(), parentWindow, this.bookSettingData, isReadOnly, string.Format("{0} -{1}-", parentWindow.Title, title));
                            break;

                        case "slide":
                            try
                            {
                                SlideShowWindow slideWindow = new SlideShowWindow(selectFilePath.ToString());
                                // The slide window is owned by the window that holds this control.
                                // Any exception from creating or showing it is swallowed below, so
                                // a failure simply opens nothing.
                                slideWindow.Owner = Window.GetWindow(this);
                                slideWindow.Show();
                            }
                            catch
                            {
                                break;
                            }
                            break;

                        case "htmlslide":
                            try
                            {
                                // This works like the slide case, except that the button caption
                                // is also passed to the HTML slide window.
                                HtmlSlideShowWindow htmlSlideWindow = new HtmlSlideShowWindow(selectFilePath.ToString(), title);
                                htmlSlideWindow.Owner = Window.GetWindow(this);
                                htmlSlideWindow.Show();
                            }
                            catch
                            {
                                break;
                            }
                            break;

                        case "html":
                        case "htmltextview":
                            try
                            {
                                // Both kinds share one opener. The flag is false for "html" and
                                // true for "htmltextview", and exceptions are ignored. This call
                                // takes bookSettingData before parentWindow and isReadOnly last,
                                // unlike the other Open calls.
                                Common.IO.Open.OpenSimpleHTMLFile(selectFilePath.ToString(), this.bookSettingData, parentWindow, (selectValue.ToString().CompareTo("html") == 0 ? false : true), string.Format("{0} -{1}-", parentWindow.Title, title), isReadOnly);
                            }
                            catch { }
                            break;

                        // An unknown kind opens nothing.
                        default:
                            break;
                    }
                }
                else
                {
                    // When the parent is a FlashContentsWindow, its FirstTitle is used as the
                    // title prefix instead of the current window title.
                    string tempTitle = parentWindow is FlashContentsWindow ? ((FlashContentsWindow)parentWindow).FirstTitle : parentWindow.Title;

                    Dorlania.CYTETEC.Presentation.Common.IO.Open.OpenFile(value, parentWindow, this.bookSettingData, isReadOnly, string.Format("{0} -{1}-", tempTitle, title));
                }
            }

        }

        #endregion

        /// <summary>
        /// メニューボタンクリック
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">ルーティングイベント引数</param>
        protected void menuButton_Click(object sender, RoutedEventArgs e)
        {
            // The Tag and Content of the clicked button supply boardOpen's value and title, and
            // hasKind makes boardOpen split the Tag into path and kind.
            Button senderButton = e.OriginalSource as Button;
            if (senderButton != null)
            { boardOpen(senderButton.Tag.ToString(), senderButton.Content.ToString(), hasKind: true); }
        }

        #endregion

    }
}
