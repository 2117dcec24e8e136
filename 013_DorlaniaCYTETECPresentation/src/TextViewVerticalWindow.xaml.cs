/*
 * Hosts a Flash-based vertical text viewer for one XML text file, with optional audio playback
 * that follows the paragraphs. On load, the XML is run through an embedded XSLT into an in-memory
 * document, and a media file is looked up next to the XML. The Flash view is then extracted and
 * loaded. Text is sent to Flash only after both the font-loaded and data-loaded callbacks have
 * arrived. Clicking a paragraph highlights it and plays the matching time span of the current
 * reading ("normal", "second" or "third"). Menu buttons change text size and leading within fixed
 * bounds and re-send them to Flash.
 */
using System;
using System.IO;
using System.Windows.Controls;
using Dorlania.CYTETEC.Common;
using Dorlania.CYTETEC.Common.FlashLoader;
using Dorlania.CYTETEC.Common.KeyBoard;
using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.Common;
using Dorlania.CYTETEC.Presentation.Common.IO;
using Dorlania.CYTETEC.Presentation.XSLT;
using Path = System.IO.Path;
using File = System.IO.File;
using System.Windows;
using System.Xml;
using System.Xml.Xsl;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// TextViewVerticalWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class TextViewVerticalWindow : FlashContentsWindow
    {

        /// <summary>
        /// Playback request for one paragraph: StartTime and EndTime are the raw attribute strings
        /// of the selected time element, passed unchanged to UCmPlayer.GotoAndPlay together with
        /// the play and mute flags.
        /// </summary>
        private struct mediaStatus
        {
            public string StartTime;
            public string EndTime;
            public bool IsPlay;
            public bool IsMute;

            public mediaStatus(string startTime, string endTime, bool isPlay, bool isMute)
            {
                this.StartTime = startTime;
                this.EndTime = endTime;
                this.IsMute = isMute;
                this.IsPlay = isPlay;
            }
        }

        #region state

        private string xmlPath;
        private XmlReader xmlReader;
        private XmlDocument xmlData;
        private string audioFilePath;
        private string nowPlayingID;
        /// <summary>
        /// Reading mode, which is one of "normal", "second" or "third". It names the child element
        /// read under each text's time node and also picks the audio file suffix ("", "_2nd",
        /// "_3rd") in changeAudioFilePath.
        /// </summary>
        private string palyModeElementName = "normal";
        /// <summary>
        /// targetMediaFileName is the textdata mediafile attribute as written in the XML.
        /// nowPlayingMediaFileName is the file the player was last switched to; createAudioPlayer
        /// combines it with the XML directory.
        /// </summary>
        private string targetMediaFileName;
        private string nowPlayingMediaFileName;
        private bool isError = false;
        private bool isMediaChanged = false;
        /// <summary>
        /// Each completion callback sets one of these two flags. Whichever callback arrives second
        /// sees the other flag already set and calls displayText.
        /// </summary>
        private bool isDataLoaded = false;
        private bool isFontLoaded = false;
        /// <summary>
        /// Only one translation window is kept open; it is replaced each time a translation is
        /// clicked.
        /// </summary>
        private TranslationViewWindow transWindow;
        private mediaStatus playAudioStatus;

        #endregion

        #region constractor
        /// <summary>
        /// Stores the XML path and title, and derives ContentsName from the XML file name without
        /// its extension. The player starts in play mode, unmuted, with empty times. Text size
        /// starts at 45 and leading at 23; the size and leading handlers step these values and
        /// check them against their bounds.
        /// </summary>
        public TextViewVerticalWindow(BookSettingData bookSettingData, string xmlDataPath, bool isReadOnly = false, string title = "")
            : base(bookSettingData)
        {
            InitializeComponent();
            this.xmlPath = xmlDataPath;
            this.isReadOnly = isReadOnly;
            this.Title = title ?? "";
            // FirstTitle keeps the undecorated title, because prepareData appends read-only and
            // class markers to Title.
            this.FirstTitle = title ?? "";
            this.ContentsName = Path.GetFileNameWithoutExtension(this.xmlPath);
            this.playAudioStatus = new mediaStatus("", "", true, false);
            this.isFontEmbed = true;
            // Initial font size 45 and leading factor 23, giving a line height of 45 * 23 / 10 =
            // 103 with integer division.
            this.textSize = 45;
            this.textLeading = 23;
        }

        #endregion

        #region event handler
        /// <summary>
        /// Builds xmlData and chooses the media file before the base load runs. Once the base
        /// handler has returned, it either finishes the UI setup or reports an error and closes the
        /// window, depending on isError.
        /// </summary>
        protected override void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.Owner is PresenWindow)
            {
                // An owning presentation window passes its emulation mode on, so this viewer runs
                // in the same mode.
                this.FlashControl.EmulationExecutionMode = ((PresenWindow)this.Owner).uCFlashControl.EmulationExecutionMode;
            }
            // xmlData must exist before the mediafile attribute is read below, so the transform
            // runs first.
            transformXml();

            if (xmlData.SelectSingleNode("textdata/@mediafile") != null)
            {
                var nowDirPath = Path.GetDirectoryName(xmlPath);
                targetMediaFileName =
                    xmlData.SelectSingleNode("textdata/@mediafile").InnerText;
                string mediafileName =
                    Path.GetFileNameWithoutExtension(targetMediaFileName);
                // The base name is tried with the three reading suffixes, always with a .wma
                // extension. For example, mediafile "lesson.mp3" checks lesson.wma, lesson_2nd.wma
                // and lesson_3rd.wma in the XML's directory.
                var checkFileName1 = Path.Combine(nowDirPath, (mediafileName + ".wma"));
                var checkFileName2 = Path.Combine(nowDirPath, (mediafileName + "_2nd" + ".wma"));
                var checkFileName3 = Path.Combine(nowDirPath, (mediafileName + "_3rd" + ".wma"));
                var isExist1 = File.Exists(checkFileName1);
                var isExist2 = File.Exists(checkFileName2);
                var isExist3 = File.Exists(checkFileName3);
                // If any one of the three files exists, the player stays visible and starts on the
                // first-reading path. If none exists, or there is no mediafile attribute, the
                // player is hidden.
                if (isExist1 || isExist2 || isExist3)
                {
                    nowPlayingMediaFileName = checkFileName1;
                }
                else
                {
                    this.UCmPlayer.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                this.UCmPlayer.Visibility = Visibility.Hidden;
            }

            // isError is tested only after this call, so a failure flagged during the base load
            // leads to the message and Close below.
            base.Window_Loaded(sender, e);

            if (isError == false)
            {
                this.UCScrollHorizontalPanelLeft.Visibility = Visibility.Visible;
                this.UCScrollHorizontalPanelRight.Visibility = Visibility.Visible;

                this.UCSubEngMenuItem.buttonJapanese.Visibility = Visibility.Hidden;
                this.UCSubEngMenuItem.buttonEnglish.Visibility = Visibility.Hidden;
                this.ucBoardMenu.Visibility = Visibility.Hidden;

                // The fill-up and fill-down buttons on both side panels share the same two
                // handlers, which step Flash one paragraph back or forward.
                this.UCScrollHorizontalPanelLeft.buttonFillUp.Click += new RoutedEventHandler(buttonFillUp_Click);
                this.UCScrollHorizontalPanelLeft.buttonFillDown.Click += new RoutedEventHandler(buttonFillDown_Click);
                this.UCScrollHorizontalPanelRight.buttonFillUp.Click += new RoutedEventHandler(buttonFillUp_Click);
                this.UCScrollHorizontalPanelRight.buttonFillDown.Click += new RoutedEventHandler(buttonFillDown_Click);
            }
            else
            {
                MessageBoxEx.Show(this, "本文の表示中にエラーが発生しました。\nデータの初期化に失敗しました。");
                Close();
            }

            if (uCFlashControl.EmulationExecutionMode)
            {
                this.ContentHorizontalPositionBar.Visibility = Visibility.Visible;
            }

        }

        /// <summary>
        /// Asks the Flash view to move to the previous paragraph; the handler below does the same
        /// for the next paragraph.
        /// </summary>
        private void buttonFillUp_Click(object sender, RoutedEventArgs e)
        {
            FlashControl.CallFunction("MovePrevParagraph");
        }

        private void buttonFillDown_Click(object sender, RoutedEventArgs e)
        {
            FlashControl.CallFunction("MoveNextParagraph");
        }

        /// <summary>
        /// データの準備を行う
        /// </summary>
        protected override void prepareData()
        {
            // タイトルの設定
            bool canReadOnly = true;
            // Read-only windows get a title suffix; in other-class mode the class name, framed by
            // ◆ marks, is added before it. canReadOnly simply mirrors isReadOnly.
            if (this.isReadOnly)
            {
                if (this.isOtherClassMode)
                {
                    this.Title += "◆◆◆" + this.BookSettingData.SelectClassName + "◆◆◆　";
                }
                this.Title += "＊この画面への書き込みは保存されません＊";
            }
            else
            {
                canReadOnly = false;
            }

            // 読み取り専用モードに設定
            if (canReadOnly)
            {
                base.ReadOnlyMode();
            }

            // Flashを読み込んでいく
            extractTextView();
        }


        /// <summary>
        /// きらら支援ビューアの抽出
        /// </summary>
        private void extractTextView()
        {
            // 一時ファイル格納パス
            string tempPath = System.IO.Path.GetTempPath();

            // きらら支援ビューア格納パス
            string exportPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.TempWrokPath, "TextViewVertical.swf");

            // きらら支援ビューアの抽出
            bool isSuccess = this.uCFlashControl.ExtractView(Dorlania.CYTETEC.Common.FlashLoader.ConstMembers.ViewType.TextViewVertical, exportPath);
            // On extraction failure, isError is set and nothing else is prepared: ContentsPath,
            // the Flash event hookup and the loader load are all skipped.
            if (isSuccess == false)
            {
                isError = true;
                return;
            }
            this.ContentsPath = exportPath;

            // With an empty or null XML path, only the extracted view path is recorded and no
            // loader is started.
            if (this.xmlPath != null && this.xmlPath != "")
            {
                // タグの設定
                this.Tag = this.xmlPath;
                this.isReadOnly = isReadOnly;
                this.isMaterial = this.isMaterial;

                // ファイルの場合この処理はしない
                if (this.BookSettingData.ContentDirectoryPath != null && !this.xmlPath.ToUpper().Contains(this.BookSettingData.ContentDirectoryPath.ToUpper()))
                {
                    // A path that does not contain the book's content directory, compared
                    // case-insensitively, is treated as a standalone file. Such files get no
                    // tempContentObjectPath below.
                    this.isFileMode = true;
                }

                // Previous and next content navigation is hidden; paragraph movement uses the fill
                // buttons instead.
                this.UCChangeMenuLeft.buttonPrevious.Visibility = Visibility.Hidden;
                this.UCChangeMenuRight.buttonNext.Visibility = Visibility.Hidden;
                this.IsContentReadMode = true;

                // ローダのロード
                try
                {
                    // The event handler is attached before LoadLoader, so callbacks raised during
                    // loading are not missed.
                    uCFlashControl.FlashEvent += new UCFlashControl.FlashEventHandler(uCFlashControl_FlashEvent);
                    bool loadSucess = this.uCFlashControl.LoadLoader(false);
                    if (loadSucess == false)
                    {
                        // A false result is turned into an exception so that it shares the catch
                        // path: a message box, then isError is set.
                        throw new Exception();
                    }
                }
                catch (Exception)
                {
                    MessageBoxEx.Show(this, "読み込みファイルにエラーが発生しました", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル", "");
                    isError = true;
                }
                // For book content, the save location is the book's contents-object directory plus
                // the XML file name, with its extension forced to .xml.
                if (!isFileMode)
                {
                    var fileName = Path.GetFileName(this.xmlPath);
                    tempContentObjectPath =
                        Dorlania.CYTETEC.Common.IO.Path.CombinePath(
                        false,
                        this.BookSettingData.SaveContentsObjectDirectoryPath,
                        fileName);
                    if (tempContentObjectPath != null)
                        tempContentObjectPath = Path.ChangeExtension(tempContentObjectPath, "xml");
                }
            }
        }

        /// <summary>
        /// Font half of the rendezvous. If data already arrived (isDataLoaded), the text is
        /// displayed now; otherwise dataLoadComplete will display it.
        /// </summary>
        protected override object fontLoaedComplete(object[] sendData)
        {
            if (isDataLoaded)
            {
                this.displayText();
            }
            isFontLoaded = true;

            return true;
        }

        /// <summary>
        /// Data half of the rendezvous, mirroring fontLoaedComplete. The flag is set after the
        /// check, so the first callback to arrive never displays the text.
        /// </summary>
        protected override object dataLoadComplete(object[] sendData)
        {
            if (isFontLoaded)
            {
                this.displayText();
            }

            isDataLoaded = true;

            return false;
        }

        /// <summary>
        /// 本文クリック
        /// </summary>
        /// <param name="sendData"></param>
        /// <returns></returns>
        protected override object textViewClicked(object[] sendData)
        {
            if (sendData.Length > 0)
            {
                // sendData[0] is the clicked paragraph id. It is stored as nowPlayingID before
                // playback because playTextView(string) looks the element up through that field.
                nowPlayingID = sendData[0].ToString();
                this.playTextView(nowPlayingID);
                // The id must parse as an integer for Flash's SetTextColor; the -1 second argument
                // is passed as is.
                this.FlashControl.CallFunction("SetTextColor", int.Parse(nowPlayingID), -1);
                // The seek slider is disabled while a paragraph plays; stopMedia turns it back on.
                this.UCmPlayer.dockPanelSlider.IsEnabled = false;
            }

            return true;
        }

        /// <summary>
        /// 訳文クリック
        /// </summary>
        /// <param name="sendData"></param>
        /// <returns></returns>
        protected override object textViewTranslationClicked(object[] sendData)
        {
            if (sendData.Length > 0)
            {
                // The new window gets this window's ActualHeight through Tag.
                TranslationViewWindow newTransWindow = new TranslationViewWindow();
                newTransWindow.Owner = this;
                newTransWindow.Tag = this.ActualHeight;

                // The handler detaches itself on first run, so the translation text and colour
                // mode are set exactly once, after the window has loaded.
                RoutedEventHandler loadedHandler = null;
                loadedHandler = delegate(object s, RoutedEventArgs ea)
                {
                    newTransWindow.Loaded -= loadedHandler;
                    newTransWindow.SetTranslation(sendData[0].ToString(), this.IsBlackColorMode, "現代語訳");
                };
                newTransWindow.Loaded += loadedHandler;

                newTransWindow.Show();

                // The new window is shown before the previous one is closed, and only then is it
                // recorded as the current one.
                if (this.transWindow != null)
                {
                    this.transWindow.Close();
                }

                this.transWindow = newTransWindow;
            }

            return true;
        }

        /// <summary>
        /// メディアの再生
        /// </summary>
        /// <param name="id"></param>
        private void playTextView(string id, bool play = true)
        {
            if (!string.IsNullOrEmpty(id))
            {
                // The XPath is built from nowPlayingID, which both callers set or pass as the same
                // value as id.
                var xPath = "//text[@id='" + nowPlayingID + "']";
                XmlElement targetElement = xmlData.SelectSingleNode(xPath) as XmlElement;
                // Forwarded with play = true.
                playTextView(targetElement, true);
            }
        } // playTextView

        /// <summary>
        /// メディアの再生
        /// </summary>
        /// <param name="targetElement"></param>
        private void playTextView(XmlElement targetElement, bool play = true, bool seek = true)
        {
            if (targetElement != null)
            {

                if (!string.IsNullOrEmpty(targetMediaFileName))
                {
                    audioFilePath = changeAudioFilePath(targetMediaFileName);
                    // The player switches files only when the reading's path differs, compared
                    // case-insensitively, from the file it already holds. The current play state
                    // is carried over.
                    if (string.Compare(audioFilePath, this.UCmPlayer.StemPlayMediaFile, true) != 0)
                    {
                        this.UCmPlayer.ChangeMediaFile(audioFilePath, this.Title, UCmPlayer.IsPlay, false);
                        nowPlayingMediaFileName = targetMediaFileName;
                    }
                }

                // The play flag is stored in playAudioStatus and later read by playMedia when it
                // calls GotoAndPlay.
                playAudioStatus.IsPlay = play;
                playMedia(targetElement, seek);
            }
        }

        private void mediaOpened(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs when the reading combo box changes. Its selection is mapped to a mode, and any
        /// other selection falls back to "normal".
        /// </summary>
        private void playTypeChanged(object sender, EventArgs e)
        {
            if (this.UCmPlayer.comboBoxItem1stReading.IsSelected)
            {
                palyModeElementName = "normal";
            }
            else if (this.UCmPlayer.comboBoxItem2ndReading.IsSelected)
            {
                palyModeElementName = "second";
            }
            else if (this.UCmPlayer.comboBoxItem3rdReading.IsSelected)
            {
                palyModeElementName = "third";
            }
            else
            {
                palyModeElementName = "normal";
            }
            // displayText re-runs transformXml, which reads the combo box selection into the XSLT
            // parameters, so the text is re-rendered for the chosen reading.
            this.displayText();

            if (!string.IsNullOrEmpty(targetMediaFileName))
            {
                audioFilePath = changeAudioFilePath(targetMediaFileName);
                if (string.Compare(audioFilePath, this.UCmPlayer.StemPlayMediaFile, true) != 0)
                {
                    this.UCmPlayer.ChangeMediaFile(audioFilePath, this.Title, UCmPlayer.IsPlay, false);
                    nowPlayingMediaFileName = targetMediaFileName;
                }
            }
            // After a reading change, the play time is reset. The position is rewound only when no
            // clock drives the media and its duration is already known. A failure while setting
            // the position is ignored.
            this.UCmPlayer.ResetPlayTime();
            if (this.UCmPlayer.media.Clock == null && this.UCmPlayer.media.NaturalDuration != Duration.Automatic)
            {
                try
                {
                    this.UCmPlayer.media.Position = TimeSpan.Zero;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Any exception from stopping is swallowed, so the GoNext event never propagates an error.
        /// </summary>
        private void goNext(object sender, EventArgs e)
        {
            try
            {
                stopMedia();
            }
            catch
            {
            }
        }

        private void pressStopButton(object sender, EventArgs e)
        {
            stopMedia();
        }

        /// <summary>
        /// Stops playback, forgets the current paragraph and clears Flash's highlight. It then
        /// re-enables the slider that textViewClicked disabled and resets the displayed time.
        /// </summary>
        private void stopMedia()
        {
            this.UCmPlayer.StopMedia();
            nowPlayingID = null;
            this.FlashControl.CallFunction("ClearTextColor");
            this.UCmPlayer.dockPanelSlider.IsEnabled = true;
            this.UCmPlayer.ResetPlayTime();
        }
        #endregion

        #region public and protect method

        /// <summary>
        /// Builds the audio path for the current reading in the XML's directory, keeping the base
        /// file's extension. For example, "lesson.mp3" in "second" mode gives "&lt;xml
        /// dir&gt;\lesson_2nd.mp3". For a mode outside the three cases no suffix is added.
        /// </summary>
        private string changeAudioFilePath(string baseAudioFileName)
        {
            if (!string.IsNullOrEmpty(xmlPath))
            {

                var nowDirPath = Path.GetDirectoryName(xmlPath);
                var fileName = Path.GetFileNameWithoutExtension(baseAudioFileName);
                string ext = Path.GetExtension(baseAudioFileName);
                var audioName = "";

                string changedAudioFileName = "";
                string changedPath = "";
                audioName = fileName;
                switch (this.palyModeElementName)
                {
                    case "normal":
                        audioName += "";
                        break;
                    case "second":
                        audioName += "_2nd";
                        break;
                    case "third":
                        audioName += "_3rd";
                        break;
                }
                audioName += ext;
                changedAudioFileName = audioName;
                changedPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, nowDirPath, changedAudioFileName);

                return changedPath;
            }
            // Without an XML path there is no directory to resolve against, so null is returned.
            return null;
        }

        /// <summary>
        /// Wires the player events to this window and initialises the player with the XML's
        /// directory and nowPlayingMediaFileName. It shows the progress controls and hides repeat,
        /// then labels the reading choices. Nothing is done when xmlPath is empty.
        /// </summary>
        protected override void createAudioPlayer()
        {
            if (string.IsNullOrEmpty(xmlPath))
            {
                return;
            }

            this.UCmPlayer.PlayTypeChanged += new EventHandler(this.playTypeChanged);
            this.UCmPlayer.PressStopButton += new EventHandler(this.pressStopButton);
            this.UCmPlayer.MediaOpened += new EventHandler(this.mediaOpened);
            this.UCmPlayer.GoNext += new EventHandler(this.goNext);

            // メディアプレーヤの初期化
            var playMediaPath = Path.GetDirectoryName(xmlPath);
            // nowPlayingMediaFileName was set in Window_Loaded to the full path of the base .wma
            // when a media file exists.
            var filePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, playMediaPath, nowPlayingMediaFileName);
            this.UCmPlayer.InitializeControl(this.BookSettingData, filePath, true);

            // データがあるのでプレイヤーを起動
            this.UCmPlayer.dockPanelSlider.Visibility = Visibility.Visible;
            this.UCmPlayer.sliderProgress.Visibility = Visibility.Visible;
            this.UCmPlayer.textBlockTime.Visibility = Visibility.Visible;
            this.UCmPlayer.checkBoxRepeat.Visibility = Visibility.Hidden;

            // Labels the reading choices from the XML; this needs xmlData, which Window_Loaded has
            // already built.
            setMediaRaddioButtonTag();

        }



        /// <summary>
        /// Switches the menu into text-view mode and subscribes the size and leading handlers. It
        /// hides grab, select and zoom on both side menus, then syncs the enabled state of the four
        /// size and leading buttons.
        /// </summary>
        protected override void setMenuStatus()
        {
            base.setMenuStatus();

            if (this.MenuControl != null)
            {
                this.MenuControl.TextViewMode();
                if (this.MenuControl != null)
                {
                    this.MenuControl.TextSizeUp += new EventHandler(buttonTextSizeUp_Click);
                    this.MenuControl.TextSizeDown += new EventHandler(buttonTextSizeDown_Click);
                    this.MenuControl.TextLeadingUp += new EventHandler(buttonTextLeadingUp_Click);
                    this.MenuControl.TextLeadingDown += new EventHandler(buttonTextLeadingDown_Click);
                }
            }

            this.UCChangeMenuLeft.buttonGrab.Visibility = Visibility.Hidden;
            this.UCChangeMenuLeft.buttonSelect.Visibility = Visibility.Hidden;
            this.UCChangeMenuLeft.buttonZoomDefault.Visibility = Visibility.Hidden;
            this.UCChangeMenuLeft.buttonZoomInPart.Visibility = Visibility.Hidden;

            this.UCChangeMenuRight.buttonGrab.Visibility = Visibility.Hidden;
            this.UCChangeMenuRight.buttonSelect.Visibility = Visibility.Hidden;
            this.UCChangeMenuRight.buttonZoomDefault.Visibility = Visibility.Hidden;
            this.UCChangeMenuRight.buttonZoomInPart.Visibility = Visibility.Hidden;

            // Applies the bounds to the starting values (size 45, leading 23), so every button is
            // enabled at first.
            this.setEnableTextSize();
            this.setEnableTextLeading();
        }

        /// <summary>
        /// Each click adds 5 to the size and sends the size plus a line height of size * leading /
        /// 10. For example, at size 50 and leading 23 the line height is 1150 / 10 = 115.
        /// </summary>
        private void buttonTextSizeUp_Click(object sender, EventArgs e)
        {
            this.textSize += 5;
            this.FlashControl.CallFunction("SetTextSize", textSize, textSize * textLeading / 10);
            this.setEnableTextSize();
        }

        private void buttonTextSizeDown_Click(object sender, EventArgs e)
        {
            this.textSize -= 5;
            this.FlashControl.CallFunction("SetTextSize", textSize, textSize * textLeading / 10);
            this.setEnableTextSize();
        }

        /// <summary>
        /// Up is disabled from 70 and down at 35 or below. Starting at 45 in steps of 5, that
        /// allows five steps up and two steps down.
        /// </summary>
        private void setEnableTextSize()
        {
            if (textSize >= 70)
            {
                this.MenuControl.EnableControlFromName("buttonTextSizeUp", false);
            }
            else
            {
                this.MenuControl.EnableControlFromName("buttonTextSizeUp", true);
            }

            if (textSize <= 35)
            {
                this.MenuControl.EnableControlFromName("buttonTextSizeDown", false);
            }
            else
            {
                this.MenuControl.EnableControlFromName("buttonTextSizeDown", true);
            }
        }

        /// <summary>
        /// Leading moves in steps of 6. Only the line height, size * leading / 10, is sent to
        /// Flash.
        /// </summary>
        private void buttonTextLeadingUp_Click(object sender, EventArgs e)
        {
            this.textLeading += 6;
            this.FlashControl.CallFunction("SetTextLeading", textSize * textLeading / 10);
            this.setEnableTextLeading();
        }

        private void buttonTextLeadingDown_Click(object sender, EventArgs e)
        {
            this.textLeading -= 6;
            this.FlashControl.CallFunction("SetTextLeading", textSize * textLeading / 10);
            this.setEnableTextLeading();
        }

        /// <summary>
        /// Opens a read-only copy of the same XML with another class's settings. It passes
        /// FirstTitle so the title markers are not stacked.
        /// </summary>
        protected override BaseContentsWindow CreateCompWindow(BookSettingData otherClassSettingData)
        {
            return Dorlania.CYTETEC.Presentation.Common.IO.Open.OpenTextViewVertical(this.xmlPath, this, otherClassSettingData, true, this.FirstTitle);
        }

        /// <summary>
        /// Starting at 23, leading reaches 47 after four steps up (29, 35, 41, 47), which disables
        /// Up. It reaches 5 after three steps down (17, 11, 5), which disables Down.
        /// </summary>
        private void setEnableTextLeading()
        {
            if (textLeading >= 47)
            {
                this.MenuControl.EnableControlFromName("buttonTextLeadingUp", false);
            }
            else
            {
                this.MenuControl.EnableControlFromName("buttonTextLeadingUp", true);
            }

            if (textLeading <= 5)
            {
                this.MenuControl.EnableControlFromName("buttonTextLeadingDown", false);
            }
            else
            {
                this.MenuControl.EnableControlFromName("buttonTextLeadingDown", true);
            }
        }


        /// <summary>
        /// Replaces xmlData with a fresh document each call. The source XML is read as a fragment
        /// that ignores whitespace and comments, and is transformed by the embedded
        /// SentenceVerticalFormat.xslt into a memory stream.
        /// </summary>
        private void transformXml()
        {

            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            xmlReaderSettings.ConformanceLevel = ConformanceLevel.Fragment;
            xmlReaderSettings.IgnoreWhitespace = true;
            xmlReaderSettings.IgnoreComments = true;

            var outputPath = Path.GetDirectoryName(xmlPath);

            xmlReader = XmlReader.Create(xmlPath, xmlReaderSettings);
            xmlData = new XmlDocument();

            XslCompiledTransform transform = null;
            EmbeddedResourceResolver embeddedResolver = null;
            XsltArgumentList transformArgs = null;
            // Only the Japanese start type builds a transform. For any other start type xmlData
            // stays an empty document, so every later lookup on it finds nothing.
            switch (InitializePresentation.StartType)
            {
                case ConstMembers.StartType.Japanese:
                    transform = new XslCompiledTransform();
                    embeddedResolver = new EmbeddedResourceResolver();
                    transformArgs = new XsltArgumentList();
                    transform.Load(
                        "SentenceVerticalFormat.xslt",
                        XsltSettings.TrustedXslt,
                        embeddedResolver);
                    // The reading flags go to the stylesheet only while the player is visible;
                    // each flag is 1 if its combo item is selected and 0 otherwise.
                    if (this.UCmPlayer.Visibility == Visibility.Visible)
                    {
                        transformArgs.AddParam("medianormal", "",
                            (this.UCmPlayer.comboBoxItem1stReading.IsSelected) ? 1 : 0);
                        transformArgs.AddParam("media2nd", "",
                            (this.UCmPlayer.comboBoxItem2ndReading.IsSelected) ? 1 : 0);
                        transformArgs.AddParam("media3rd", "",
                            (this.UCmPlayer.comboBoxItem3rdReading.IsSelected) ? 1 : 0);
                    }
                    // The trailing backslash lets the stylesheet add relative image names directly
                    // after the directory.
                    transformArgs.AddParam("xmldirectory", "",
                        // XMLで相対参照をしているイメージファイルのパスが不正にならないように修正
                        outputPath + "\\");
                    break;
            }
            if (transformArgs != null && transform != null)
            {
                using (MemoryStream tempXmlStream = new MemoryStream())
                {
                    // The stream is rewound after the transform so that XmlDocument.Load reads the
                    // output from its start.
                    transform.Transform(xmlReader, transformArgs, tempXmlStream);
                    tempXmlStream.Seek(0, SeekOrigin.Begin);
                    xmlData.Load(tempXmlStream);
                }
            }

            // The reader is closed here on the normal path, after the transform has consumed it.
            if (xmlReader != null)
            {
                xmlReader.Close();
            }
        }

        /// <summary>
        /// Only an explicit colour mode with loaded data triggers a redisplay. A null argument just
        /// applies the base colour setting.
        /// </summary>
        protected override void setTextColor(bool? isBlackMode = null)
        {
            base.setTextColor(isBlackMode);
            if (isBlackMode != null && isDataLoaded)
            {
                this.displayText();

                // 表示中の場合再度色付けを行う
                if (!string.IsNullOrEmpty(nowPlayingID))
                {
                    // Redisplaying drops Flash's highlight, so the playing paragraph is replayed
                    // and highlighted again.
                    this.playTextView(nowPlayingID);
                    this.FlashControl.CallFunction("SetTextColor", int.Parse(nowPlayingID), -1);
                }
            }
        }

        // FLASHの文章表示を行う
        private void displayText()
        {
            // Every display rebuilds xmlData from the file, so image names and reading parameters
            // are recomputed each time.
            transformXml();
            var __xml = "";
            var outputNode = xmlData.SelectSingleNode("textdata");
            if (outputNode != null)
            {
                XmlNodeList imageNodeList = outputNode.SelectNodes("text");
                if (imageNodeList != null)
                {
                    foreach (XmlNode imageNode in imageNodeList)
                    {
                        // Each text node's imagefile attribute is replaced by the result of
                        // CheckSwfImageFile when that result is not null; otherwise the original
                        // name stays.
                        if (imageNode.Attributes["imagefile"] != null)
                        {
                            var _fileName = imageNode.Attributes["imagefile"].Value;
                            if (_fileName != null)
                            {
                                var _checkedFileName = Dorlania.CYTETEC.Common.IO.Path.CheckSwfImageFile(_fileName);
                                if (_checkedFileName != null)
                                {
                                    imageNode.Attributes["imagefile"].Value = _checkedFileName;
                                }
                            }
                        }
                    }
                }
                __xml = outputNode.OuterXml;
                // The whole textdata element is sent as XML text, along with size, line height
                // (size * leading / 10), the three colours, two empty strings and the Mincho
                // setting.
                this.FlashControl.CallFunction("TextView", __xml, textSize, textSize * textLeading / 10, this.selectedColor, this.hoverColor, this.defalutColor, "", "", InitializePresentation.GlobalIsMinchoText);
            }
        }

        /// <summary>
        /// Looks the id up in xmlData and plays that element with the default seek.
        /// </summary>
        private void playMedia(string id)
        {
            var ele = getNowPlayingElement(id);
            playMedia(ele);
        }
        /// <summary>
        /// Records the element's id as nowPlayingID, then reads start and end from
        /// time/&lt;mode&gt;, such as time/second. If the element has no such child, nothing plays.
        /// The textno attribute is read but not passed on.
        /// </summary>
        private void playMedia(XmlElement targetElement, bool seek = true)
        {
            // 再生
            if (targetElement != null)
            {
                nowPlayingID = targetElement.GetAttribute("id");
                var targetTextNo = targetElement.GetAttribute("textno");
                targetElement = targetElement.SelectSingleNode("time/" + palyModeElementName) as XmlElement;
                if (targetElement != null)
                {
                    playAudioStatus.StartTime = targetElement.GetAttribute("start");
                    playAudioStatus.EndTime = targetElement.GetAttribute("end");
                    playAudioStatus.IsMute = false;

                    // 即時再生ではないメディア
                    if (!this.isMediaChanged)
                    {
                        // GotoAndPlay runs only while isMediaChanged is false. It receives the
                        // start and end strings, the stored play flag, mute off, and the seek
                        // flag.
                        this.UCmPlayer.GotoAndPlay(playAudioStatus.StartTime, playAudioStatus.EndTime, playAudioStatus.IsPlay, playAudioStatus.IsMute, seek);
                    }
                }
            }
        }


        /// <summary>
        /// 対象ラジオボタンの対象[val属性]を絞込
        /// </summary>
        private void setMediaRaddioButtonTag()
        {
            // Missing and empty medianame attributes both read as "" through GetAttribute, so the
            // combo item keeps its existing label in either case.
            if (xmlData != null)
            {
                var xPath = "textdata";
                var textData = xmlData.SelectSingleNode(xPath) as XmlElement;
                if (textData != null)
                {
                    if (textData.GetAttribute("medianame") != "")
                        this.UCmPlayer.comboBoxItem1stReading.Content = textData.GetAttribute("medianame");
                    if (textData.GetAttribute("medianame2nd") != "")
                        this.UCmPlayer.comboBoxItem2ndReading.Content = textData.GetAttribute("medianame2nd");
                    if (textData.GetAttribute("medianame3rd") != "")
                        this.UCmPlayer.comboBoxItem3rdReading.Content = textData.GetAttribute("medianame3rd");
                }
            }
        }

        /// <summary>
        /// Returns the first text element with the given id anywhere in xmlData, or null for an
        /// empty id, no document or no match.
        /// </summary>
        private System.Xml.XmlElement getNowPlayingElement(string id)
        {
            if (!string.IsNullOrEmpty(id) && xmlData != null)
            {
                var xPath = "//text[@id='" + id + "']";
                XmlElement targetElement = xmlData.SelectSingleNode(xPath) as XmlElement;

                return targetElement;
            }
            return null;
        }

        /// <summary>
        /// Keys reach the base handler only when keyDownActiveCheck accepts the event.
        /// </summary>
        protected override void keyHook_KeyboardHooked(object sender, KeyboardHookedEventArgs e)
        {
            bool isKeyDown = this.keyDownActiveCheck(e);
            if (isKeyDown)
            {
                base.keyHook_KeyboardHooked(sender, e);
            }
        }


        #endregion

    }
}
