/*
 * Shows a text document in an embedded Flash view and plays its audio in step with the highlighted
 * item. The source XML goes through an embedded XSLT into xmlData, whose "text" elements carry an
 * id, a media file, a role and per-mode "time" children. The Flash view renders that document, and
 * clicks reach textViewClicked as an item id. Playing an item moves the highlight, picks the audio
 * file variant for the current play mode and stores start and end times in playAudioStatus; when
 * the file changes, the seek waits until the player raises MediaOpened. Role muting, play mode,
 * text size and leading sit on this loop, and the play mode is saved to and restored from the page
 * settings.
 */
using System;
using System.Windows.Controls;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Windows;
using System.Xml.Xsl;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;

using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Common.IO;
using Dorlania.CYTETEC.Presentation.Common;
using Dorlania.CYTETEC.Presentation.XSLT;
using Dorlania.CYTETEC.Common.FlashLoader;
using Dorlania.CYTETEC.Common.KeyBoard;
using File = System.IO.File;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// Window for one text XML file. It relies on the base class to call its overridden hooks, and
    /// on the shared fields below to carry the current item and the pending media state between the
    /// player's event handlers.
    /// </summary>
    public class TextViewWindow : FlashContentsWindow
    {
        /// <summary>
        /// Full path of the source XML. It is also the base directory for audio files and the key
        /// passed when flash-card and comparison windows are opened.
        /// </summary>
        private string xmlPath;

        /// <summary>
        /// Forward-only reader over xmlPath. transformXml creates a new one on every call because a
        /// reader can be consumed only once.
        /// </summary>
        private XmlReader xmlReader;

        /// <summary>
        /// Output of the XSLT, with a "textdata" root. Every item lookup (getNowPlayingElement,
        /// setFirstTextElementData) searches this document, not the source file.
        /// </summary>
        private XmlDocument xmlData;

        /// <summary>
        /// Resolved path of the audio variant for the current item, as built by
        /// changeAudioFilePath.
        /// </summary>
        private string audioFilePath;

        /// <summary>
        /// Id of the highlighted text element. An empty string means there is no current item, and
        /// getNowPlayingElement then returns null.
        /// </summary>
        private string nowPlayingID = null;

        /// <summary>
        /// Raw mediafile attribute of the current item, without a play-mode suffix.
        /// createAudioPlayer needs it, and it must be filled by setFirstTextElementData first.
        /// </summary>
        private string nowPlayingMediaFileName = null;

        /// <summary>
        /// Set by extractTextView when sentences carry more than one distinct role value; it shows
        /// the role-playing controls.
        /// </summary>
        private bool isRole = false;
        /// <summary>
        /// Set when the source has textview/paragraph/word elements; it shows the twice-play option
        /// and the flash-card button.
        /// </summary>
        private bool isWord = false;
        /// <summary>
        /// Set when the source has nested phrase timing; it also shows the flash-card button.
        /// </summary>
        private bool isPhrase = false;

        /// <summary>
        /// Role nodes from roleListDocument, given to the player as its role list items. These are
        /// the same nodes getMuteStatus reads back.
        /// </summary>
        private XmlNodeList roleList = null;

        /// <summary>
        /// Raised by any failed load step. Window_Loaded checks it to decide between wiring the
        /// scroll buttons and closing the window.
        /// </summary>
        private bool isError = false;

        /// <summary>
        /// True while a new audio file is loading. playMedia then only stores the times, and
        /// mediaOpened performs the seek once the file is open.
        /// </summary>
        private bool isMediaChanged = false;

        /// <summary>
        /// Set by stopMedia so that the next MediaOpened re-applies the current item to the player.
        /// </summary>
        private bool mediaReload = false;

        /// <summary>
        /// Becomes true in dataLoadComplete. Until then setTextColor does not try to re-render the
        /// text.
        /// </summary>
        private bool isDataLoaded = false;

        /// <summary>
        /// Holds a "text" root with one "role" child per distinct role name, each with an "isplay"
        /// flag that getMuteStatus turns into a mute decision.
        /// </summary>
        private XmlDocument roleListDocument = new XmlDocument();

        private Dictionary<string, bool> roleDictionary = new Dictionary<string, bool>();

        /// <summary>
        /// One of "normal", "slower", "faster" or "phrase". It chooses the "time/&lt;mode&gt;"
        /// child used for timing and the audio file suffix in changeAudioFilePath.
        /// </summary>
        private string palyModeElementName = "normal";

        /// <summary>
        /// The constructor takes isMute before isPlay, so the initial state is muted and not
        /// playing, with empty start and end times.
        /// </summary>
        private mediaStatus playAudioStatus = new mediaStatus("","",true,false);

        /// <summary>
        /// Stores the path and title and sets the default text metrics. Loading does not start
        /// here; it happens in Window_Loaded and the base-class hooks.
        /// </summary>
        public TextViewWindow(BookSettingData bookSettingData, string xmlDataPath, bool isReadOnly = false, string title = "", XmlElement contentInformation = null)
            : 
            base(bookSettingData)
        {
            // Builds the XAML controls, so the named controls used below exist.
            this.InitializeComponent();

            this.isReadOnly = isReadOnly;

            this.xmlPath = xmlDataPath;
            // A null title becomes an empty string, so later concatenations such as the read-only
            // banner and the flash-card title never work on null.
            this.Title = title ?? "";
            this.FirstTitle = title ?? "";

            // Contents name and directory come from the XML path, e.g. "dir/unit1.xml" gives the
            // name "unit1" and the directory "dir".
            this.ContentsName = Path.GetFileNameWithoutExtension(xmlPath);
            this.ContentsDirectory = Path.GetDirectoryName(xmlPath);

            this.contentInformation = contentInformation;

            this.ucBoardMenu.buttonFlashCard.Click += new RoutedEventHandler(buttonFlashCard_Click);
            
            this.isFontEmbed = true;

            // Default font size and leading factor. The size moves in steps of 5 between 35 and
            // 70, and the leading in steps of 3 between 2 and 23 (see setEnableTextSize and
            // setEnableTextLeading).
            this.textSize = 45;
            this.textLeading = 8;
        }

        /// <summary>
        /// Opens a flash-card window for the same XML, unless Open.OpenCheck rejects it. The new
        /// window is owned by the main window and remembers this window as OpenOwner.
        /// </summary>
        private void buttonFlashCard_Click(object sender, RoutedEventArgs e)
        {
            if (!Open.OpenCheck(typeof(FlashCardWindow), this, this.BookSettingData.SelectClassName, "", this.xmlPath, true)) {
                return;
            }
            FlashCardWindow flashCardWindow = new FlashCardWindow(this.BookSettingData, xmlPath, "fit", this.FirstTitle + "Flash Card");
            flashCardWindow.OpenOwner = this;
            flashCardWindow.Owner = InitializePresentation.AppClass.MainWindow;
            flashCardWindow.Show();
        }

        /// <summary>
        /// The XML is transformed and the first item chosen before the base load runs, so the later
        /// hooks find xmlData ready. A transform exception only sets isError, and the window then
        /// shows an error and closes.
        /// </summary>
        protected override void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.UCmPlayer.Visibility = Visibility.Visible;
            try {
                this.transformXml();
            } catch {
                this.isError = true;
            }
            this.setFirstTextElementData();

            base.Window_Loaded(sender, e);

            // Marks the media as changed, so the first MediaOpened performs the initial seek that
            // playMedia left for it.
            this.isMediaChanged = true;

            if (!isError) {
                // Both side scroll panels share the same paragraph up and down handlers.
                this.UCChangeMenuLeft.ucScrollPanel.Visibility =
                    this.UCChangeMenuRight.ucScrollPanel.Visibility = Visibility.Visible;

                this.UCChangeMenuLeft.ucScrollPanel.buttonFillUp.Click += new RoutedEventHandler(buttonFillUp_Click);
                this.UCChangeMenuRight.ucScrollPanel.buttonFillUp.Click += new RoutedEventHandler(buttonFillUp_Click);
                this.UCChangeMenuLeft.ucScrollPanel.buttonFillDown.Click += new RoutedEventHandler(buttonFillDown_Click);
                this.UCChangeMenuRight.ucScrollPanel.buttonFillDown.Click += new RoutedEventHandler(buttonFillDown_Click);
            } else {
                MessageBoxEx.Show(this, "本文の表示中にエラーが発生しました。\nデータの初期化に失敗しました。");
                this.Close();
            }
        }

        /// <summary>
        /// Asks the Flash view to move to the previous paragraph. It takes no arguments.
        /// </summary>
        void buttonFillUp_Click(object sender, RoutedEventArgs e)
        {
            this.FlashControl.CallFunction("MovePrevParagraph", new object[0]);
        }

        /// <summary>
        /// Asks the Flash view to move to the next paragraph.
        /// </summary>
        void buttonFillDown_Click(object sender, RoutedEventArgs e)
        {
            this.FlashControl.CallFunction("MoveNextParagraph", new object[0]);
        }

        /// <summary>
        /// In read-only mode it adds a notice to the title, plus the class name when showing
        /// another class, and switches the base class into read-only mode. In every case it then
        /// extracts the view and scans the source XML.
        /// </summary>
        protected override void prepareData()
        {
            bool isMenuViewMode = true;

            if (this.isReadOnly) {
                if (this.isOtherClassMode) {
                    this.Title += "◆◆◆" + this.BookSettingData.SelectClassName + "◆◆◆　";
                }
                this.Title += "＊この画面への書き込みは保存されません＊";
            } else {
                isMenuViewMode = false;
            }

            if (isMenuViewMode) {
                ReadOnlyMode();
            }
            
            this.extractTextView();
        }

        /// <summary>
        /// Extracts the Flash view, scans the source XML for roles, words and phrases, then loads
        /// the Flash loader. Any failure inside the try block shows a message and sets isError
        /// instead of throwing.
        /// </summary>
        private void extractTextView()
        {
            // The feature flags are reset first, so a rerun starts from the file contents alone.
            this.isWord = false;
            this.isRole = false;
            this.isPhrase = false;

            //読み取り不可能のウィンドウで作成したファイルを開いて再処理するとExtractに失敗する為、テンポラリのパスにExtractする
            string swfPath = System.IO.Path.GetTempPath();            
            swfPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.TempWrokPath, "TextView.swf");

            if (!this.uCFlashControl.ExtractView(Dorlania.CYTETEC.Common.FlashLoader.ConstMembers.ViewType.TextViewNormal, swfPath)) {
                this.isError = true;
                return;
            }

            // The base class loads the Flash view from this extracted temporary copy.
            this.ContentsPath = swfPath;

            // The board menu (with its flash-card button) is set up only for the English and
            // Japanese start types; for all other start types it is collapsed.
            switch (InitializePresentation.StartType) {
                case ConstMembers.StartType.English:
                case ConstMembers.StartType.Japanese:
                    this.ucBoardMenu.InitializeControl(this.BookSettingData, this.xmlPath, this.contentInformation);
                    break;
                default:
                    this.ucBoardMenu.Visibility = Visibility.Collapsed;
                    break;
            }

            if (!String.IsNullOrEmpty(xmlPath)) {
                this.Tag = xmlPath;
                //実習環境フラグ設定
                if (this.BookSettingData.ContentDirectoryPath != null && !xmlPath.ToUpper().Contains(this.BookSettingData.ContentDirectoryPath.ToUpper())) {
                    this.isFileMode = true;
                }
                this.UCChangeMenuLeft.buttonPrevious.Visibility = Visibility.Hidden;
                this.UCChangeMenuRight.buttonNext.Visibility = Visibility.Hidden;

                this.IsContentReadMode = isReadOnly;

                try {
                    if (File.Exists(xmlPath)) {
                        XmlElement rolelistDocumentElement = this.roleListDocument.CreateElement("text");
                        this.roleListDocument.AppendChild(rolelistDocumentElement);

                        XDocument xdocument = XDocument.Load(xmlPath);

                        // Collects the distinct role attribute values of all "sentence" elements.
                        // A sentence with no role yields null, and null counts as a value here,
                        // e.g. roles {A, null} give a count of 2.
                        IEnumerable<string> roleListQuery = xdocument.Descendants("sentence").Select(para => (string)para.Attribute("role")).Distinct();

                        if (roleListQuery != null) {
                            if (roleListQuery.Count() > 1) {
                                this.isRole = true;
                            }

                            // Only non-null names become role elements, each starting with
                            // isplay="true", so no role is muted at first.
                            foreach (string roleName in roleListQuery) {
                                if (roleName != null) {
                                    XmlElement roleNamelistDocumentElement = this.roleListDocument.CreateElement("role");
                                    roleNamelistDocumentElement.SetAttribute("name", roleName);
                                    roleNamelistDocumentElement.SetAttribute("isplay", "true");

                                    rolelistDocumentElement.AppendChild(roleNamelistDocumentElement);
                                }
                            }

                            // roleList is a node list inside roleListDocument, so the player's
                            // items and getMuteStatus see the same nodes.
                            this.roleList = rolelistDocumentElement.SelectNodes("role");
                        }

                        // The XPath is relative to the root element. It checks only whether the
                        // first matching word exists.
                        System.Xml.Linq.XElement wordQuery = xdocument.Root.XPathSelectElement(string.Format("{0}/{1}/{2}", "textview", "paragraph", "word"));

                        if (wordQuery != null) {
                            this.isWord = true;
                        }

                        System.Xml.Linq.XElement phraseQuery = xdocument.Root.XPathSelectElement(string.Format("{0}/{1}/{2}/{3}/{4}/{5}",
                            "textview", "paragraph", "sentence", "phrase", "time", "phrase"));

                        if (phraseQuery != null) {
                            this.isPhrase = true;
                        }

                        // The flash-card button is shown, and the board menu made visible, only
                        // when the file has words or phrases to practise.
                        if (this.isWord || this.isPhrase) {
                            this.ucBoardMenu.buttonFlashCard.Visibility = Visibility.Visible;
                            this.ucBoardMenu.Visibility = Visibility.Visible;
                        } else {
                            this.ucBoardMenu.buttonFlashCard.Visibility = Visibility.Collapsed;
                        }
                    }

                    //Flash再生通知イベントを追加する
                    this.uCFlashControl.FlashEvent += new UCFlashControl.FlashEventHandler(uCFlashControl_FlashEvent);

                    // A loader failure is turned into an exception, so it goes through the same
                    // message and isError path as a parse failure.
                    if (!this.uCFlashControl.LoadLoader(false)) {
                        throw new Exception();
                    }
                }
                catch {
                    MessageBoxEx.Show(this, "読み込みファイルにエラーが発生しました", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.Cancel,
                        "OK", "はい", "いいえ", "キャンセル", "");
                    this.isError = true;
                }

                // Outside file mode, the path for saved objects is the save directory plus the XML
                // file name, with the extension forced to "xml".
                if (!isFileMode) {
                    string fileName = System.IO.Path.GetFileName(this.xmlPath);
                    this.tempContentObjectPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, new string[]{ this.BookSettingData.SaveContentsObjectDirectoryPath, fileName});
                    if (this.tempContentObjectPath != null) {
                        this.tempContentObjectPath = System.IO.Path.ChangeExtension(this.tempContentObjectPath, "xml");
                    }
                }


            }
        }

        /// <summary>
        /// Runs once the Flash side has loaded. It renders the already transformed xmlData without
        /// transforming again, highlights the current item, applies the menu's text-view settings
        /// and restores the saved play type.
        /// </summary>
        protected override object dataLoadComplete(object[] sendData)
        {
            this.displayText(false);

            this.playTextView(this.nowPlayingID, true);

            this.MenuControl.LoadTextViewSetting();
            // From here on, setTextColor may re-render the text.
            this.isDataLoaded = true;

            restorePlayType();

            return false;
        }

        /// <summary>
        /// sendData[0] is the clicked item's id. It becomes the current item and is played; an
        /// empty payload is ignored.
        /// </summary>
        protected override object textViewClicked(object[] sendData)
        {
            if (sendData.Length > 0) {
                this.nowPlayingID = sendData[0].ToString();
                this.playTextView(this.nowPlayingID);
            }

            return true;
        }

        /// <summary>
        /// Looks up the element by id and plays it with the default arguments. The play flag given
        /// here is not passed on.
        /// </summary>
        private void playTextView(string id, bool play = true)
        {
            this.playTextView(this.getNowPlayingElement(id));
        }

        /// <summary>
        /// Switches audio files when the item's variant path differs from the player's current file
        /// (compared case-insensitively), then hands the item to playMedia. When the file changes,
        /// the player's current play state is kept and the seek waits for mediaOpened.
        /// </summary>
        private void playTextView(XmlElement targetElement, bool play = true, bool seek = true)
        {
            if (targetElement != null) {
                string mediaFile = targetElement.GetAttribute("mediafile");
                if (!String.IsNullOrEmpty(mediaFile)) {
                    this.audioFilePath = this.changeAudioFilePath(mediaFile);

                    // Both the file name and the play mode decide the path, so a mode change alone
                    // also triggers a file change.
                    if (String.Compare(this.audioFilePath, this.UCmPlayer.StemPlayMediaFile, true) != 0) {
                        this.isMediaChanged = true;
                        this.UCmPlayer.ChangeMediaFile(this.audioFilePath, this.Title, this.UCmPlayer.IsPlay, false);
                        this.nowPlayingMediaFileName = mediaFile;
                    }
                }

                switch (InitializePresentation.StartType) {
                    case ConstMembers.StartType.English:
                        // In the English start type, when neither the Japanese nor the English
                        // text is shown, continuous play is forced on and locked. As soon as
                        // either is shown, the user can change it again.
                        if (this.UCSubEngMenuItem.buttonJapanese.IsChecked == false
                            && this.UCSubEngMenuItem.buttonEnglish.IsChecked == false) {
                                this.UCmPlayer.checkBoxAllPlay.IsChecked = true;
                                this.UCmPlayer.checkBoxAllPlay.IsEnabled = false;
                        } else {
                            this.UCmPlayer.checkBoxAllPlay.IsEnabled = true;
                        }
                        break;
                }

                // The play flag is stored before playMedia so that mediaOpened can use it if the
                // seek is deferred.
                this.playAudioStatus.IsPlay = play;
                this.playMedia(targetElement, seek);
            }
        }

        /// <summary>
        /// Finishes a deferred seek. When a new file has opened, it plays the stored range, filling
        /// an empty end with the total time minus 200. If a stop asked for a reload, it re-applies
        /// the current item.
        /// </summary>
        private void mediaOpened(object sender, EventArgs e)
        {
            if (this.isMediaChanged) {
                if (String.IsNullOrWhiteSpace(this.playAudioStatus.EndTime)) {
                    double endTime = this.UCmPlayer.GetTotalTime() - 200;
                    this.playAudioStatus.EndTime = String.Format("{0}", endTime);
                }

                this.UCmPlayer.GotoAndPlay(this.playAudioStatus.StartTime, this.playAudioStatus.EndTime, this.playAudioStatus.IsPlay,
                    this.playAudioStatus.IsMute, true);
            }

            // Cleared on every open, so later items in the same file seek at once in playMedia.
            isMediaChanged = false;

            if (this.mediaReload) {
                this.playTextView(this.nowPlayingID);
                this.mediaReload = false;
            }
        }

        /// <summary>
        /// Maps the selected play-type item to a mode name; any other item, including pause
        /// reading, becomes "normal". The text is re-rendered when entering or leaving phrase mode,
        /// because the XSLT "phrase" parameter changes the output. The current item is then
        /// replayed, which loads the matching audio variant.
        /// </summary>
        private void playTypeChanged(object sender, EventArgs e)
        {
            bool isChange = false;

            if (this.palyModeElementName == "phrase") {
                isChange = true;
            }

            if (this.UCmPlayer.comboBoxItemPhraseReading.IsSelected) {
                this.palyModeElementName = "phrase";
                isChange = true;
            } else if (this.UCmPlayer.comboBoxItemPlaySlower.IsSelected) {
                this.palyModeElementName = "slower";
            } else if (this.UCmPlayer.comboBoxItemPlayFaster.IsSelected) {
                this.palyModeElementName = "faster";
            } else {
                this.palyModeElementName = "normal";
            }

            if (isChange) {
                this.displayText();
            }

            this.playTextView(this.nowPlayingID);
        }

        /// <summary>
        /// Called when the player reaches the end of an item. It picks the next step from the
        /// repeat and all-play boxes. Any exception, such as when no element matches the current
        /// id, is ignored, leaving the player as it is.
        /// </summary>
        private void goNext(object sender, EventArgs e)
        {
            try {
                XmlElement nowElement = this.getNowPlayingElement(this.nowPlayingID);
                XmlElement nextElement = nowElement.NextSibling as XmlElement;

                // With repeat on: continue to the next item when all-play is checked, otherwise
                // replay the current one. At the last item, restart from the first and force
                // playback.
                if (this.UCmPlayer.checkBoxRepeat.IsChecked == true) {
                    if (nextElement != null) {
                        if (this.UCmPlayer.checkBoxAllPlay.IsChecked == true) {
                            // seek is false when continuing to the next item, and that value is
                            // passed through to GotoAndPlay.
                            this.playTextView(nextElement, true, false);
                        } else {
                            this.playTextView(nowElement);
                        }
                    } else {
                        this.setFirstTextElementData();
                        this.playTextView(this.nowPlayingID);
                        this.UCmPlayer.PlayMedia(true);
                    }
                } else {
                    // With repeat off, playback continues only with all-play and a next item;
                    // otherwise it stops.
                    if (nextElement != null) {
                        if (this.UCmPlayer.checkBoxAllPlay.IsChecked == true) {
                            this.playTextView(nextElement, true, false);
                        } else {
                            this.stopMedia();
                        }
                    } else {
                        this.stopMedia();
                    }
                }
            }
            catch {
            }
        }

        private void pressStopButton(object sender, EventArgs e)
        {
            this.stopMedia();
        }

        /// <summary>
        /// Stops the player. With all-play checked, it also rewinds the current item to the first
        /// one. It then sets mediaReload so the next MediaOpened re-applies the current item.
        /// </summary>
        private void stopMedia()
        {
            this.UCmPlayer.StopMedia();

            if (UCmPlayer.checkBoxAllPlay.IsChecked == true) {
                this.setFirstTextElementData();
            }

            this.mediaReload = true;
        }


        /// <summary>
        /// Builds the audio path for the current play mode: the XML directory plus the media name
        /// with a mode suffix. For example, "track1.mp3" in slower mode gives "track1_sl.mp3" next
        /// to the XML, and normal mode keeps the name unchanged. It returns null when there is no
        /// XML path.
        /// </summary>
        private string changeAudioFilePath(string baseAudioFileName)
        {
            if (!string.IsNullOrEmpty(this.xmlPath)) {
                string basePath = Path.GetDirectoryName(this.xmlPath);
                string fileName = Path.GetFileNameWithoutExtension(baseAudioFileName);
                string extension = Path.GetExtension(baseAudioFileName);

                string audioFilePath = "";
                string resultPath = "";

                audioFilePath = fileName;

                switch (this.palyModeElementName) {
                    case "slower":
                        audioFilePath += "_sl";
                        break;
                    case "faster":
                        audioFilePath += "_fa";
                        break;
                    case "phrase":
                        audioFilePath += "_ph";
                        break;
                    default:
                        break;
                }

                audioFilePath += extension;

                resultPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new string[] { basePath, audioFilePath });

                return resultPath;
            }

            return null;
        }

        /// <summary>
        /// Initialises the player with the first item's unsuffixed media file and wires its events
        /// to this window. It does nothing without an XML path or a first media file. A failed
        /// initialisation hides the player but still wires the events.
        /// </summary>
        protected override void createAudioPlayer()
        {
            if (string.IsNullOrEmpty(this.xmlPath) || string.IsNullOrEmpty(this.nowPlayingMediaFileName)) {
                return;
            }

            string mediaFilePath = Path.Combine(Path.GetDirectoryName(this.xmlPath), this.nowPlayingMediaFileName);

            if (!this.UCmPlayer.InitializeControl(this.BookSettingData, mediaFilePath, true)) {
                this.UCmPlayer.Visibility = Visibility.Collapsed;
            }

            // 本文使用不可メディアコントロールのコントロールを隠す
            this.UCmPlayer.checkBoxAllPlay.Visibility = Visibility.Visible;
            this.UCmPlayer.checkBoxAllPlay.IsChecked = true;
            this.UCmPlayer.dockPanelSlider.Visibility = Visibility.Collapsed;

            this.UCmPlayer.PlayTypeChanged += new EventHandler(this.playTypeChanged);
            this.UCmPlayer.GoNext += new EventHandler(this.goNext);
            this.UCmPlayer.PressStopButton += new EventHandler(this.pressStopButton);
            this.UCmPlayer.MediaOpened += new EventHandler(this.mediaOpened);
            this.UCmPlayer.RoleChanged += new EventHandler(this.roleChanged);

            // The role-play button and role list appear only when roles were found, and the list
            // is bound to the same nodes that getMuteStatus reads.
            if (this.isRole) {
                this.UCmPlayer.buttonRolePlaying.Visibility = System.Windows.Visibility.Visible;
                this.UCmPlayer.itemsControlRoleList.ItemsSource = this.roleList;
            }
            if (this.isWord) {
                this.UCmPlayer.checkBoxTwice.Visibility = System.Windows.Visibility.Visible;
            }
            this.UCmPlayer.groupBoxOption.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Puts the menu into text-view mode, hooks up the size, leading and language buttons, and
        /// in link mode shows only the main menu panel. It hides the grab, select and zoom buttons
        /// on both sides, then sets the enabled state of the size and leading buttons for the
        /// current values.
        /// </summary>
        protected override void setMenuStatus()
        {
            base.setMenuStatus();

            if (this.MenuControl != null) {
                this.MenuControl.TextViewMode();

                if (this.MenuControl != null) {
                    this.MenuControl.TextSizeUp += new EventHandler(this.buttonTextSizeUp_Click);
                    this.MenuControl.TextSizeDown += new EventHandler(this.buttonTextSizeDown_Click);
                    this.MenuControl.TextLeadingUp += new EventHandler(this.buttonTextLeadingUp_Click);
                    this.MenuControl.TextLeadingDown += new EventHandler(this.buttonTextLeadingDown_Click);
                    this.MenuControl.English += new EventHandler(this.buttonEnglish_Click);
                    this.MenuControl.Japanese += new EventHandler(this.buttonJapanese_Click);
                }

                if (startMode == ConstMembers.StartMode.LinkMode) {
                    this.MenuControl.VisibleControlFromName("stackpanelMenuPanel", System.Windows.Visibility.Visible);
                    this.MenuControl.VisibleControlFromName("stackPanelDraw", System.Windows.Visibility.Collapsed);
                    this.MenuControl.VisibleControlFromName("stackPanelTool", System.Windows.Visibility.Collapsed);
                    this.MenuControl.VisibleControlFromName("stackPanelSide", System.Windows.Visibility.Collapsed);
                }
            }
      
            // 左右メニューの操作ボタン非表示
            this.UCChangeMenuLeft.buttonGrab.Visibility = Visibility.Collapsed;
            this.UCChangeMenuLeft.buttonSelect.Visibility = Visibility.Collapsed;
            this.UCChangeMenuLeft.buttonZoomDefault.Visibility = Visibility.Collapsed;
            this.UCChangeMenuLeft.buttonZoomInPart.Visibility = Visibility.Collapsed;

            this.UCChangeMenuRight.buttonGrab.Visibility = Visibility.Collapsed;
            this.UCChangeMenuRight.buttonSelect.Visibility = Visibility.Collapsed;
            this.UCChangeMenuRight.buttonZoomDefault.Visibility = Visibility.Collapsed;
            this.UCChangeMenuRight.buttonZoomInPart.Visibility = Visibility.Collapsed;

            this.setEnableTextSize();
            this.setEnableTextLeading();
        }

        /// <summary>
        /// Each step changes the size by 5 and sends both the size and the derived leading, because
        /// the leading is computed from the size.
        /// </summary>
        void buttonTextSizeUp_Click(object sender, EventArgs e)
        {            
            this.textSize += 5;

            // The leading sent is size times factor over 10, e.g. the defaults 45 and 8 give 360 /
            // 10 = 36.
            this.FlashControl.CallFunction("SetTextSize", new object[] { this.textSize, (this.textSize * this.textLeading) / 10 });
            
            this.setEnableTextSize();
        }

        void buttonTextSizeDown_Click(object sender, EventArgs e)
        {            
            this.textSize -= 5;

            this.FlashControl.CallFunction("SetTextSize", new object[] { this.textSize, (this.textSize * this.textLeading) / 10 });
            
            this.setEnableTextSize();
        }

        /// <summary>
        /// The upper limit is 70 and the lower limit is 35: from the default 45, seven steps up are
        /// possible, but only two steps down.
        /// </summary>
        private void setEnableTextSize()
        {
            if (this.textSize >= 70) {
                this.MenuControl.EnableControlFromName("buttonTextSizeUp", false);
            } else {
                this.MenuControl.EnableControlFromName("buttonTextSizeUp", true);
            }

            if (this.textSize <= 35) {
                this.MenuControl.EnableControlFromName("buttonTextSizeDown", false);
            } else {
                this.MenuControl.EnableControlFromName("buttonTextSizeDown", true);
            }
        }

        /// <summary>
        /// Changes the leading factor by 3 and sends only the derived leading, e.g. size 45 with
        /// factor 11 gives 495 / 10 = 49.5.
        /// </summary>
        void buttonTextLeadingUp_Click(object sender, EventArgs e)
        {
            this.textLeading += 3;

            this.FlashControl.CallFunction("SetTextLeading", new object[] { (this.textSize * this.textLeading) /10 });
            
            this.setEnableTextLeading();
        }

        void buttonTextLeadingDown_Click(object sender, EventArgs e)
        {            
            this.textLeading -= 3;

            this.FlashControl.CallFunction("SetTextLeading", new object[] { (this.textSize * this.textLeading) / 10 });
            
            this.setEnableTextLeading();
        }

        /// <summary>
        /// Toggling a language re-runs the transform with the new language parameters, which resets
        /// to the first item, and then stops playback.
        /// </summary>
        void buttonJapanese_Click(object sender, EventArgs e)
        {
            this.displayText();

            this.stopMedia();
        }

        void buttonEnglish_Click(object sender, EventArgs e)
        {
            this.displayText();

            this.stopMedia();
        }

        /// <summary>
        /// From the default 8, the factor can rise to 11, 14, 17, 20 and 23, where "up" is
        /// disabled, or fall to 5 and 2, where "down" is disabled.
        /// </summary>
        private void setEnableTextLeading()
        {
            if (this.textLeading >= 23) {
                this.MenuControl.EnableControlFromName("buttonTextLeadingUp", false);
            } else {
                this.MenuControl.EnableControlFromName("buttonTextLeadingUp", true);
            }

            if (this.textLeading <= 2) {
                this.MenuControl.EnableControlFromName("buttonTextLeadingDown", false);
            } else {
                this.MenuControl.EnableControlFromName("buttonTextLeadingDown", true);
            }
        }

        /// <summary>
        /// Rebuilds xmlData by running the source XML through the embedded SentenceFormat.xslt with
        /// the phrase and language parameters. Only the English and Social start types set up a
        /// transform; for any other start type xmlData stays empty, so displayText and the item
        /// lookups find nothing.
        /// </summary>
        private void transformXml()
        {
            XmlReaderSettings xmlSetting = new XmlReaderSettings();
            // Fragment conformance lets the reader accept input that is not a single well-formed
            // document, and whitespace and comments are dropped before the transform.
            xmlSetting.ConformanceLevel = ConformanceLevel.Fragment;
            xmlSetting.IgnoreWhitespace = true;
            xmlSetting.IgnoreComments = true;
            this.xmlReader = XmlReader.Create(this.xmlPath, xmlSetting);

            this.xmlData = new XmlDocument();

            XslCompiledTransform xmlTreansform = null;
            EmbeddedResourceResolver resovler = null;
            XsltArgumentList argList = null;

            switch (InitializePresentation.StartType) {
                case ConstMembers.StartType.English:
                    xmlTreansform = new XslCompiledTransform();
                    resovler = new EmbeddedResourceResolver();
                    argList = new XsltArgumentList();
                    xmlTreansform.Load("SentenceFormat.xslt", XsltSettings.TrustedXslt, resovler);
                    // Each parameter is 1 or 0. "phrase" follows the phrase mode, and the language
                    // flags follow the toggle buttons.
                    argList.AddParam("phrase", String.Empty, this.palyModeElementName == "phrase" ? 1 : 0);
                    argList.AddParam("english", String.Empty, (this.UCSubEngMenuItem.buttonEnglish.IsChecked == true) ? 1 : 0);
                    argList.AddParam("japanese", String.Empty, (this.UCSubEngMenuItem.buttonJapanese.IsChecked == true) ? 1 : 0);
                    break;
                case ConstMembers.StartType.Social:
                    xmlTreansform = new XslCompiledTransform();
                    resovler = new EmbeddedResourceResolver();
                    argList = new XsltArgumentList();
                    xmlTreansform.Load("SentenceFormat.xslt", XsltSettings.TrustedXslt, resovler);
                    argList.AddParam("phrase", String.Empty, this.palyModeElementName == "phrase" ? 1 : 0);
                    // In the Social start type, the Japanese text is always included and there is
                    // no English parameter.
                    argList.AddParam("japanese", String.Empty, 1);
                    break;
            }

            if (argList != null && xmlTreansform != null) {
                using (MemoryStream ms = new MemoryStream()) {
                    xmlTreansform.Transform(this.xmlReader, argList, ms);
                    // The stream is rewound so XmlDocument.Load reads the output from the
                    // beginning.
                    ms.Seek(0, SeekOrigin.Begin);
                    this.xmlData.Load(ms);
                }
            }

            if (this.xmlReader != null) {
                this.xmlReader.Close();
            }            
        }

        /// <summary>
        /// After the base class changes colours, the text is re-rendered with the new colours and
        /// the current item highlighted again. This happens only when a mode was given and the data
        /// has finished loading.
        /// </summary>
        protected override void setTextColor(bool? isBlackMode = null)
        {
            base.setTextColor(isBlackMode);

            if (isBlackMode.HasValue && this.isDataLoaded) {
                this.displayText(false);
                this.playTextView(this.nowPlayingID);
            }
        }

        /// <summary>
        /// Sends the "textdata" element to the Flash view together with the size, the derived
        /// leading and the colour set. With isDataSet true (the default), it first re-runs the
        /// transform and resets the current item to the first one.
        /// </summary>
        private void displayText(bool isDataSet = true)
        {
            if (isDataSet) {
                transformXml();
                this.setFirstTextElementData();
            }

            XmlNode rootElement = this.xmlData.SelectSingleNode("textdata");

            if (rootElement != null) {
                this.FlashControl.CallFunction("TextView",
                    new object[] { rootElement.OuterXml, this.textSize, (this.textSize * this.textLeading) / 10, this.selectedColor, this.hoverColor, this.defalutColor, this.roleColor, this.listColor });
            }
        }

        /// <summary>
        /// Looks up the element by id and plays it, seeking to its start.
        /// </summary>
        private void playMedia(string id)
        {
            XmlElement targetElement = this.getNowPlayingElement(id);

            this.playMedia(targetElement);
        }

        /// <summary>
        /// Highlights the item in Flash and works out its play range from the "time/&lt;mode&gt;"
        /// child. The end is the next sibling's start for the same mode when that sibling uses the
        /// same media file, e.g. starts 1200 and 3400 give the range 1200–3400. The player is
        /// driven directly only when no file change is pending.
        /// </summary>
        private void playMedia(XmlElement targetElement, bool seek = true)
        {
            bool isMute = false;

            if (targetElement != null) {
                isMute = this.getMuteStatus(targetElement);

                this.nowPlayingID = targetElement.GetAttribute("id");
                string sentenceID = targetElement.GetAttribute("sentenceno");

                // Both the item id and the sentence number are parsed as integers, so the Flash
                // side highlights by number.
                this.FlashControl.CallFunction("SetTextColor", new object[] { int.Parse(this.nowPlayingID), int.Parse(sentenceID ?? "-1")});

                XmlElement normalElement = targetElement.SelectSingleNode("time/" + this.palyModeElementName) as XmlElement;

                if (normalElement != null) {
                    this.playAudioStatus.IsMute = isMute;
                    this.playAudioStatus.StartTime = normalElement.GetAttribute("start");
                    // The end is cleared first, so a missing next start leaves it empty for the
                    // fallbacks below.
                    this.playAudioStatus.EndTime = string.Empty;

                    XmlElement nextElement = targetElement.NextSibling as XmlElement;

                    if (nextElement != null) {
                        XmlElement nextNormalElement = nextElement.SelectSingleNode("time/" + this.palyModeElementName) as XmlElement;
                        if (nextNormalElement != null && String.Compare(nextElement.GetAttribute("mediafile"), targetElement.GetAttribute("mediafile"), true) == 0) {
                            this.playAudioStatus.EndTime = nextNormalElement.GetAttribute("start");
                        }
                    }

                    // While a new file is loading, the times are only stored here, and mediaOpened
                    // plays them once the file is open.
                    if (!this.isMediaChanged) {
                        if (String.IsNullOrWhiteSpace(this.playAudioStatus.EndTime)) {
                            // With no end from the next item, the end becomes the total time minus
                            // 200. If that is not positive, because no length is known yet, the
                            // item's own "end" attribute is used.
                            double endTimeValue = this.UCmPlayer.GetTotalTime() - 200;
                            if (endTimeValue > 0) {
                                this.playAudioStatus.EndTime = String.Format("{0}", endTimeValue);
                            } else {
                                this.playAudioStatus.EndTime = normalElement.GetAttribute("end");
                            }
                        }
                        this.UCmPlayer.GotoAndPlay(this.playAudioStatus.StartTime, this.playAudioStatus.EndTime, this.playAudioStatus.IsPlay,
                            this.playAudioStatus.IsMute, seek);
                    }
                }
            }
        }

        /// <summary>
        /// Makes the first "text" element in document order the current item, and records its media
        /// file for createAudioPlayer. Both values stay empty when xmlData is null or has no items.
        /// </summary>
        private void setFirstTextElementData()
        {
            this.nowPlayingID = String.Empty;
            this.nowPlayingMediaFileName = String.Empty;

            if (this.xmlData != null) {
                string nodeScript = "//text";
                XmlNodeList roootNodes = this.xmlData.SelectNodes(nodeScript);

                if (roootNodes != null) {
                    XmlElement targetElement = roootNodes.Item(0) as XmlElement;
                    if (targetElement != null) {
                        this.nowPlayingID = targetElement.GetAttribute("id");
                        this.nowPlayingMediaFileName = targetElement.GetAttribute("mediafile");
                    }
                }
            }
        }

        /// <summary>
        /// Applies the role mute flags to the current item only while the player is not playing.
        /// </summary>
        private void roleChanged(object sender, EventArgs e)
        {
            if (!this.UCmPlayer.IsPlay) {
                XmlElement targetElement = this.getNowPlayingElement(this.nowPlayingID);

                bool isMute = this.getMuteStatus(targetElement);
                this.playAudioStatus.IsMute = isMute;
                this.UCmPlayer.SetMute(isMute);
            }
        }

        /// <summary>
        /// Linear scan of all "text" elements for an exact id match; the first match wins. It
        /// returns null for an empty id or when nothing matches.
        /// </summary>
        private XmlElement getNowPlayingElement(string id)
        {
            if (!String.IsNullOrEmpty(id) && this.xmlData != null) {
                string nodeScript = "//text";
                foreach (XmlNode node in this.xmlData.SelectNodes(nodeScript)) {
                    XmlElement targetElement = node as XmlElement;
                    if (targetElement != null && targetElement.GetAttribute("id") == id) {
                        return targetElement;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// An item is muted when its role's entry in roleListDocument has isplay set to false.
        /// Items with no role, or with a role not in the list, are never muted. bool.Parse accepts
        /// only "true" or "false", in any case.
        /// </summary>
        private bool getMuteStatus(XmlElement targetElement)
        {
            bool isMute = false;
            if (targetElement != null && this.roleListDocument != null) {
                string roleName = targetElement.GetAttribute("role");

                if (!String.IsNullOrWhiteSpace(roleName)) {
                    XmlElement roleElement = null;
                    foreach (XmlNode node in this.roleListDocument.SelectNodes("//role")) {
                        XmlElement candidate = node as XmlElement;
                        if (candidate != null && candidate.GetAttribute("name") == roleName) {
                            roleElement = candidate;
                            break;
                        }
                    }

                    if (roleElement != null) {
                        isMute = !bool.Parse(roleElement.GetAttribute("isplay"));
                    }
                }
            }
            return isMute;
        }

        /// <summary>
        /// Opens a read-only text view of the same XML and title under another class's settings.
        /// </summary>
        protected override BaseContentsWindow CreateCompWindow(BookSettingData otherClassSettingData)
        {
            return Open.OpenTextView(this.xmlPath, this, otherClassSettingData, true, this.FirstTitle, this.contentInformation);
        }

        /// <summary>
        /// Key presses reach the base handler only when keyDownActiveCheck accepts the event.
        /// </summary>
        protected override void keyHook_KeyboardHooked(object sender, KeyboardHookedEventArgs e)
        {
            if (this.keyDownActiveCheck(e)) {
                base.keyHook_KeyboardHooked(sender, e);
            }
        }

        /// <summary>
        /// Stores the selected play-type label as the "playtype" attribute on the first "page"
        /// element. It returns true only when the base step succeeded and a page element exists.
        /// </summary>
        protected override bool setCustomSetting(XmlDocument targetDocument)
        {
            if (base.setCustomSetting(targetDocument) && targetDocument != null) {
                XmlElement pageElement = targetDocument.SelectSingleNode("//page") as XmlElement;

                if (pageElement != null) {
                    ComboBoxItem selectItem = this.UCmPlayer.comboBoxPlayType.SelectedItem as ComboBoxItem;

                    if (selectItem != null) {
                        pageElement.SetAttribute("playtype", selectItem.Content.ToString());
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Selects the play-type item whose label exactly matches the saved "playtype" value. A
        /// missing or unknown value leaves the selection unchanged, and any exception is ignored.
        /// </summary>
        private void restorePlayType()
        {
            if (this.objectDataDocument != null) {
                XmlElement pageElement = this.objectDataDocument.SelectSingleNode("//page") as XmlElement;
                if (pageElement != null) {
                    try {
                        string selectPlayType = pageElement.GetAttribute("playtype");
                        if (String.Compare(this.UCmPlayer.comboBoxItemPlayNormal.Content.ToString(), selectPlayType) == 0) {
                            this.UCmPlayer.comboBoxItemPlayNormal.IsSelected = true;
                        } else if (String.Compare(this.UCmPlayer.comboBoxItemPlaySlower.Content.ToString(), selectPlayType) == 0) {
                            this.UCmPlayer.comboBoxItemPlaySlower.IsSelected = true;
                        } else if (String.Compare(this.UCmPlayer.comboBoxItemPlayFaster.Content.ToString(), selectPlayType) == 0) {
                            this.UCmPlayer.comboBoxItemPlayFaster.IsSelected = true;
                        } else if (String.Compare(this.UCmPlayer.comboBoxItemPauseReading.Content.ToString(), selectPlayType) == 0) {
                            this.UCmPlayer.comboBoxItemPauseReading.IsSelected = true;
                        } else if (String.Compare(this.UCmPlayer.comboBoxItemPhraseReading.Content.ToString(), selectPlayType) == 0) {
                            this.UCmPlayer.comboBoxItemPhraseReading.IsSelected = true;
                        }
                        this.UCmPlayer.comboBoxPlayType.UpdateLayout();
                    }catch {
                    }
                }
            }
        }

        /// <summary>
        /// Value type holding the range and flags of the pending playback. The field is updated in
        /// place, so the values set in playMedia are still there when mediaOpened reads them.
        /// </summary>
        private struct mediaStatus
        {
            public string StartTime;
            public string EndTime;
            public bool IsPlay;
            public bool IsMute;
            public mediaStatus(string startTime, string endTime, bool isMute, bool isPlay)
            {
                this.StartTime = startTime;
                this.EndTime = endTime;
                this.IsMute = isMute;
                this.IsPlay = isPlay;
            }
        }
    }
}
