/*
 * A vertical-text content window built on the shared content window, showing one content file
 * chosen by reading-mark mode and three text sizes. On load it reads optional translation and
 * reading text files next to the content and shows a button for each one found. The size and
 * reading-mark handlers update textSize or isKunten and call changeData. changeData builds the
 * file name and passes it to ChangeContentData, which saves the current page's object data before
 * loading the new file. The isChangeContent flag blocks those handlers while a switch is running.
 * It is cleared by dataLoadComplete, or directly where ChangeContentData starts no load. The two
 * text buttons open a TranslationViewWindow, and only one stays open at a time.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml;
using Dorlania.CYTETEC.Common.IO;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// FlashContentsVerticalWindow.xaml の相互作用ロジック
    /// </summary>
    internal partial class FlashContentsVerticalWindow : FlashContentsWindow
    {
        /// <summary>
        /// フォントサイズ一覧
        /// </summary>
        public enum FontSizeList : int
        {
            /// <summary>
            /// The values 0 to 2 line up with the textSize cases in changeData, which pick the "s",
            /// "m" and "l" file suffixes.
            /// </summary>
            Small = 0,//小
            Medium,//中
            Large,//大
        }

        /// <summary>
        /// Stays null when no translation file is found, which keeps the translation button from
        /// being shown.
        /// </summary>
        private string translationString;//現代語訳
        private string spelledOutString;//書き下し文
        private TranslationViewWindow transWindow;//対訳ウィンドウ
        /// <summary>
        /// Becomes true after the first load in emulation mode. Until then, ChangeContentData does
        /// not save object data on that path.
        /// </summary>
        private bool isHtmlLoaded;

        /// <summary>
        /// 訓点ありの表記か
        /// </summary>
        private bool isKunten = true;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FlashContentsVerticalWindow(BookSettingData bookSettingData, string contentsPath, bool isReadOnly = false, bool isMaterial = false, string fitType = "fit", string title = "", string contentsDirectory = "", string contentsName = "", bool isOverLoad = false, XmlElement contentInformation = null)
            : base(bookSettingData, contentsPath, isReadOnly, isMaterial, fitType, title, contentsDirectory, contentsName, isOverLoad, contentInformation, 0)
        {
            InitializeComponent();
            
            // The fit type is forced to "height" whatever fitType was passed, because the text
            // runs vertically.
            this.FitType = "height";
            // Kept so changeData can restore the original title after later switches.
            this.FirstTitle = title;
            
        }

        /// <summary>
        /// ウィンドウロードイベント
        /// </summary>
        protected override void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The base load runs first; the visibility changes below then override its menu setup
            // for vertical text.
            base.Window_Loaded(sender, e);

            this.UCScrollHorizontalPanelLeft.Visibility = Visibility.Visible;
            this.UCScrollHorizontalPanelLeft.buttonFillDown.Visibility = Visibility.Hidden;
            this.UCScrollHorizontalPanelLeft.buttonFillUp.Visibility = Visibility.Hidden;

            this.UCScrollHorizontalPanelRight.Visibility = Visibility.Visible;
            this.UCScrollHorizontalPanelRight.buttonFillDown.Visibility = Visibility.Hidden;
            this.UCScrollHorizontalPanelRight.buttonFillUp.Visibility = Visibility.Hidden;

            this.UCSubEngMenuItem.buttonJapanese.Visibility = Visibility.Hidden;
            this.UCSubEngMenuItem.buttonEnglish.Visibility = Visibility.Hidden;
            this.UCSubEngMenuItem.buttonKunten.Visibility = Visibility.Visible;

            string contentsDir = System.IO.Path.GetDirectoryName(this.ContentsPath);
            string translationFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, contentsDir, this.ContentsName + "_YAKU.txt");
            // Each text file is read only when CombinePath returns a non-empty path. Otherwise the
            // field stays null.
            if (!string.IsNullOrEmpty(translationFilePath))
            {
                this.translationString = System.IO.File.ReadAllText(translationFilePath);
            }

            string spellingOutFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, contentsDir, this.ContentsName + "_KAKI.txt");
            if (!string.IsNullOrEmpty(spellingOutFilePath))
            {
                this.spelledOutString = System.IO.File.ReadAllText(spellingOutFilePath);
            }

            // A button appears only for a text that has content, so empty files leave their
            // buttons as the base class set them.
            if (!string.IsNullOrEmpty(this.translationString))
            {
                this.UCSubEngMenuItem.buttonTranslation.Visibility = Visibility.Visible;
            }

            if (!string.IsNullOrEmpty(this.spelledOutString))
            {
                this.UCSubEngMenuItem.buttonSpelledOut.Visibility = Visibility.Visible;
            }

            this.ucBoardMenu.Visibility = Visibility.Hidden;
        }

        protected override void setMenuStatus()
        {
            base.setMenuStatus();

            // The event handlers are attached only when a menu control exists; the change-menu
            // buttons below are hidden in either case.
            if (this.MenuControl != null)
            {
                this.MenuControl.TextViewMode();
                this.UCSubEngMenuItem.buttonTextLeadingDown.Visibility = Visibility.Hidden;
                this.UCSubEngMenuItem.buttonTextLeadingUp.Visibility = Visibility.Hidden;
                this.UCSubEngMenuItem.buttonFontType.Visibility = Visibility.Hidden;

                this.MenuControl.TextSizeUp += new EventHandler(buttonTextSizeUp_Click);
                this.MenuControl.TextSizeDown += new EventHandler(buttonTextSizeDown_Click);
                this.MenuControl.Kunten += new EventHandler(buttonKunten_Click);
                this.MenuControl.Translation += new EventHandler(buttonTranslation_Click);
                this.MenuControl.SpelledOut += new EventHandler(buttonSpelledOut_Click);
            }
            
            this.UCChangeMenuLeft.buttonGrab.Visibility = Visibility.Hidden;
            this.UCChangeMenuLeft.buttonSelect.Visibility = Visibility.Hidden;
            this.UCChangeMenuLeft.buttonZoomDefault.Visibility = Visibility.Hidden;
            this.UCChangeMenuLeft.buttonZoomInPart.Visibility = Visibility.Hidden;

            this.UCChangeMenuRight.buttonGrab.Visibility = Visibility.Hidden;
            this.UCChangeMenuRight.buttonSelect.Visibility = Visibility.Hidden;
            this.UCChangeMenuRight.buttonZoomDefault.Visibility = Visibility.Hidden;
            this.UCChangeMenuRight.buttonZoomInPart.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 文字サイズを大きくボタンクリック
        /// </summary>
        private void buttonTextSizeUp_Click(Object sender, EventArgs e)
        {
            // Clicks are ignored while a switch is in progress. The size steps 0→1→2, and at 2 it
            // returns without reloading, so the largest size cannot be passed.
            if (!isChangeContent)
            {
                switch (textSize)
                {
                    case 0:
                        textSize = 1;
                        break;
                    case 1:
                        textSize = 2;
                        break;
                    case 2:
                        return;
                }

                changeData();
            }
        }

        /// <summary>
        /// 文字サイズを小さくボタンクリック
        /// </summary>
        private void buttonTextSizeDown_Click(Object sender, EventArgs e)
        {
            // The mirror of the size-up handler: 2→1→0, returning without a reload at 0.
            if (!isChangeContent)
            {
                switch (textSize)
                {
                    case 0:
                        return;
                    case 1:
                        textSize = 0;
                        break;
                    case 2:
                        textSize = 1;
                        break;
                }

                changeData();
            }
        }

        /// <summary>
        /// 訓点ボタンクリック
        /// </summary>
        private void buttonKunten_Click(Object sender, EventArgs e)
        {
            if (!isChangeContent)
            {
                ToggleButton button = sender as ToggleButton;
                if (button != null)
                {
                    // The checked state, read as a nullable bool, becomes the reading-mark mode.
                    // changeData then loads the matching file.
                    this.isKunten = (button.IsChecked == true);
                    changeData();
                }
            }
            else
            {
                // During a switch the click is undone by flipping IsChecked back, so the toggle
                // keeps matching isKunten.
                ToggleButton button = sender as ToggleButton;
                if (button.IsChecked == true)
                {
                    button.IsChecked = false;
                }
                else
                {
                    button.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// 現代語訳ボタンクリック
        /// </summary>
        private void buttonTranslation_Click(Object sender, EventArgs e)
        {
            // The current colour mode is captured at click time and handed to the text window.
            openTransWindow(this.translationString, IsBlackColorMode, "現代語訳");
        }

        /// <summary>
        /// 書き下し文ボタンクリック
        /// </summary>
        private void buttonSpelledOut_Click(Object sender, EventArgs e)
        {
            openTransWindow(this.spelledOutString, IsBlackColorMode, "書き下し文");
        }

        private void openTransWindow(string targetString, bool isBlackColorMode, string title)
        {
            // Finding an owned text window with the same title means that text is already shown,
            // so nothing happens. A text window with a different title is closed so the two never
            // show together.
            foreach (Window w in this.OwnedWindows)
            {
                TranslationViewWindow tvw = w as TranslationViewWindow;
                if (tvw != null)
                {
                    if (tvw.Title == title)
                    {
                        return;
                    }
                    else
                    {
                        tvw.Close();
                    }
                }
            }

            var newTransWindow = new TranslationViewWindow();
            newTransWindow.Owner = this;
            // The owner's current height is passed to the new window through Tag.
            newTransWindow.Tag = this.ActualHeight;

            RoutedEventHandler loadedHandler = null;
            // SetTranslation is delayed until the window has loaded, and the handler removes
            // itself so it runs only once.
            loadedHandler = (s, ea) =>
            {
                newTransWindow.Loaded -= loadedHandler;
                newTransWindow.SetTranslation(targetString, isBlackColorMode, title);
            };

            newTransWindow.Loaded += loadedHandler;
            newTransWindow.Show();

            // The window tracked from the previous call is closed only after the new one is shown.
            // The field then points at the new window.
            if (this.transWindow != null)
            {
                this.transWindow.Close();
            }

            this.transWindow = newTransWindow;
        }

        /// <summary>
        /// 表示に必要なデータのセットアップ
        /// </summary>
        protected override void prepareData()
        {
            base.prepareData();
        }

        /// <summary>
        /// 訓点付きファイルと訓点なしファイルを切り替えて表示する
        /// </summary>
        private void changeData()
        {
            // Set before the reload so the size and reading-mark handlers ignore input until the
            // load finishes or ChangeContentData exits early.
            isChangeContent = true;

            if (!string.IsNullOrEmpty(this.FirstTitle))
            {
                this.Title = this.FirstTitle;
            }

            string binaryData = string.Empty;
            // The name is built as "_" + optional "kun" + size letter. For example, reading marks
            // on at size 1 gives "_kunm", and marks off at size 0 gives "_s". A textSize outside
            // 0–2 adds no letter and leaves the size buttons unchanged.
            string binaryFileName = "_";

            if (isKunten)
            {
                binaryFileName = binaryFileName + "kun";
            }

            switch (textSize)
            {
                case 0:
                    // The size buttons are enabled so that neither can step past the ends of the
                    // 0–2 range.
                    this.UCSubEngMenuItem.buttonTextSizeDown.IsEnabled = false;
                    this.UCSubEngMenuItem.buttonTextSizeUp.IsEnabled = true;
                    binaryFileName = binaryFileName + "s";
                    break;
                case 1:
                    this.UCSubEngMenuItem.buttonTextSizeDown.IsEnabled = true;
                    this.UCSubEngMenuItem.buttonTextSizeUp.IsEnabled = true;
                    binaryFileName = binaryFileName + "m";
                    break;
                case 2:
                    this.UCSubEngMenuItem.buttonTextSizeDown.IsEnabled = true;
                    this.UCSubEngMenuItem.buttonTextSizeUp.IsEnabled = false;
                    binaryFileName = binaryFileName + "l";
                    break;
            }

            // For example, a content name "A" at size 1 with marks gives the file A_kunm.swf,
            // under the book's content directory and this window's contents directory.
            binaryData = System.IO.Path.Combine(this.BookSettingData.ContentDirectoryPath, this.ContentsDirectory, this.ContentsName + binaryFileName + ".swf");
            this.ChangeContentData(binaryData, this.Title);
        }

        /// <summary>
        /// テキストデータの読み込み
        /// </summary>
        protected override bool loadTextData(XmlDocument targetDocument)
        {
            // True only when the base load succeeds, the document has a page element and the
            // attribute parses. An attribute other than true or false (in any case) throws, which
            // leaves isKunten unchanged and the result false.
            bool result = false;

            if (base.loadTextData(targetDocument))
            {

                if (targetDocument != null)
                {
                    XmlElement targetElement = targetDocument.SelectSingleNode("//page") as XmlElement;
                    if(targetElement != null)
                    {
                        try
                        {
                            string attributeData = targetElement.GetAttribute("kunten");
                            if (!string.IsNullOrEmpty(attributeData))
                            {
                                this.isKunten = Boolean.Parse(attributeData);
                            }
                            result = true;
                        }
                        catch
                        {
                        }
                    }
                }

                // Runs whenever the base load succeeded, even if the page element was missing.
                // This means a successful text load always triggers a content reload.
                setButtonStatus();
            }
            return result;
        }

        /// <summary>
        /// ボタンの設定を行う
        /// </summary>
        private void setButtonStatus()
        {
            //訓点・現代語
            this.UCSubEngMenuItem.buttonKunten.IsChecked = this.isKunten;

            // Syncing the toggle first means changeData's file choice and the button show the same
            // mode.
            this.changeData();
        }

        /// <summary>
        /// コンテンツデータ変更処理
        /// </summary>
        /// <param name="newContentData">存在チェック済み、かつ、コンテンツフォルダ以下のファイルパス</param>
        /// <param name="title"></param>
        /// <returns></returns>
        public override bool ChangeContentData(string newContentData, string title = "", bool isPageMove = false)
        {
            // In emulation mode, the path can be swapped for the one CheckSwfImageFile returns.
            // The existence check below then applies to that path.
            if (this.uCFlashControl.EmulationExecutionMode)
            {
                string checkSwf = Dorlania.CYTETEC.Common.IO.Path.CheckSwfImageFile(newContentData);
                if (checkSwf != null)
                {
                    newContentData = checkSwf;
                }
            }

            if (System.IO.File.Exists(newContentData))
            {
                if (this.uCFlashControl.EmulationExecutionMode)
                {
                    if (this.isHtmlLoaded)
                    {
                        // The control's current object data is merged into the object document,
                        // and blind visibility state is removed before the document is written
                        // out.
                        string saveString = this.uCFlashControl.CallFunction("SavePresenObjectData");
                        if (!String.IsNullOrEmpty(saveString))
                        {
                            Common.Xml.Save.PresenObject(this.objectDataDocument, saveString, false, false);
                            Common.Xml.Save.DeleteBlindVisibleStatus(this.objectDataDocument);
                        }
                        if (!this.isReadOnly && !this.isFileMode)
                        {
                            // A failed save returns true before the new content is loaded, so the
                            // current page stays shown. No load starts, so the size and
                            // reading-mark buttons are released here.
                            if (!Common.Xml.Document.Save(this.objectDataDocument, this.tempContentObjectPath))
                            {
                                this.isChangeContent = false;
                                return true;
                            }
                        }
                    }


                    // A null title is stored as an empty string.
                    this.Title = (title != null) ? title : "";
                    string convertSwf = Common.IO.Open.CheckSwfConvertFile(newContentData);
                    if (convertSwf != null)
                    {
                        newContentData = convertSwf;
                    }
                    this.ContentsPath = newContentData;



                    // Comparison data is prepared only when the main window's selected class
                    // differs from this window's class.
                    if (InitializePresentation.AppClass.MainWindow is PresenTemplateWindow && ((PresenTemplateWindow)(InitializePresentation.AppClass.MainWindow)).BookSettingData != null)
                    {
                        if (((PresenTemplateWindow)(InitializePresentation.AppClass.MainWindow)).BookSettingData.SelectClassName != this.BookSettingData.SelectClassName)
                        {
                            this.prepareChangeCmpData();
                        }
                    }
                    this.checkTempContentObjectPath();
                    // The emulation path loads through the control's loader and returns here,
                    // without calling prepareData or loadFlashContents. Setting isHtmlLoaded means
                    // later switches save first.
                    this.uCFlashControl.LoadLoader(false);
                    this.isHtmlLoaded = true;
                    return true;
                }


                // The non-emulation path always saves before switching, because there is no
                // first-load check here.
                string saveString2 = this.uCFlashControl.CallFunction("SavePresenObjectData");
                if (!String.IsNullOrEmpty(saveString2))
                {
                    Common.Xml.Save.PresenObject(this.objectDataDocument, saveString2, false, false);
                    Common.Xml.Save.DeleteBlindVisibleStatus(this.objectDataDocument);
                }
                if (!this.isReadOnly && !this.isFileMode)
                {
                    if (!Common.Xml.Document.Save(this.objectDataDocument, this.tempContentObjectPath))
                    {
                        this.isChangeContent = false;
                        return true;
                    }
                }
                this.Title = (title != null) ? title : "";
                this.ContentsPath = newContentData;
                if (InitializePresentation.AppClass.MainWindow is PresenTemplateWindow && ((PresenTemplateWindow)(InitializePresentation.AppClass.MainWindow)).BookSettingData != null)
                {
                    if (((PresenTemplateWindow)(InitializePresentation.AppClass.MainWindow)).BookSettingData.SelectClassName != this.BookSettingData.SelectClassName)
                    {
                        this.prepareChangeCmpData();
                   }
                }
                // prepareData runs before the temp path check and the load, so the load uses the
                // updated ContentsPath.
                this.prepareData();
                this.checkTempContentObjectPath();
                this.loadFlashContents();
            }
            else
            {
                // No load starts, so dataLoadComplete will not release the buttons.
                this.isChangeContent = false;
            }
            // The return is true on every path, so it does not tell callers whether the content
            // actually changed.
            return true;
        }

        /// <summary>
        /// Data読み込み完了
        /// </summary>
        /// <param name="sendData">キヤンセルのときはnull</param>
        /// <returns></returns>
        protected override object dataLoadComplete(object[] sendData)
        {
            // Called when a load finishes, including a cancelled one with null sendData. It
            // releases the size and reading-mark handlers.
            this.isChangeContent = false;
            return true;
        }

        /// <summary>
        /// コンテンツオブジェクトデータファイル名を取得する
        /// </summary>
        protected override string GetObjectDataDocumentName()
        {
            return this.ContentsName + ".xml";
        }

        protected override BaseContentsWindow CreateCompWindow(BookSettingData otherClassSettingData)
        {
            // A comparison window is created only when OpenCheck allows it. It opens read-only
            // with the same content, and null is returned otherwise.
            if (Dorlania.CYTETEC.Presentation.Common.IO.Open.OpenCheck(typeof(FlashContentsVerticalWindow),this, otherClassSettingData.SelectClassName, this.ContentsName, this.ContentsPath))
            {
                return new FlashContentsVerticalWindow(otherClassSettingData, this.ContentsPath, true, false, this.FitType, this.FirstTitle,this.ContentsDirectory,this.ContentsName,this.isOverLoad,this.contentInformation);
                    
            }
            return null;
        }

        protected override void getTempContentObjectPath()
        {
            string objectDocumentName = this.ContentsName + ".xml";
            // The temporary object file uses the same name as GetObjectDataDocumentName, placed in
            // the book's save directory for content object data.
            this.tempContentObjectPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, this.BookSettingData.SaveContentsObjectDirectoryPath, objectDocumentName);
        }
    }
}
