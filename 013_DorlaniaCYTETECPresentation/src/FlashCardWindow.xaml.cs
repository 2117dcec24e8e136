/*
 * Shows word or phrase flash cards in a WPF window through a hosted Flash movie, with narration
 * played by FlashCardMediaPlay for each card. Window_Loaded runs the XML through an XSLT into a
 * textdata document, reads its text elements, loads the saved settings into the panel and extracts
 * the movie. The movie's FlashLoadComplete and FontsLoadComplete callbacks embed fonts and then
 * build the player, a 10 ms refresh timer and two bindings. Starting a run turns the settings into
 * BaseWordList, with one row per word, repeat and enabled card, and add_display_card walks through
 * it. It moves either by Next and Back, or in auto mode by a chain of display, silence and blank
 * timers that the PropTimeText getter and GoNext drive. flg_stop_play_pause (0 stopped, 1 playing,
 * 2 paused or stepping) is shared by the button handlers, and the settings are written back when
 * the window unloads.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Xsl;
using System.ComponentModel;
using System.Collections;
using Dorlania.CYTETEC.Common.FlashLoader;
using Dorlania.CYTETEC.Presentation.Common.Media;
using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Presentation.XSLT;
using System.Windows.Data;
using System.Windows.Threading;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// FlashCardWindow フォームクラス。
    /// </summary>
    public partial class FlashCardWindow : ReadOnlyContentWindow, INotifyPropertyChanged
    {
        private XmlDocument wordListXml = new XmlDocument();
        /// <summary>
        /// 1-based positions into wordList giving the order in which words become cards; RandomSet
        /// fills it with 1 to N in book order or with a shuffled set of the same values, and
        /// SetWordList subtracts 1 from each entry before indexing wordList.
        /// </summary>
        private ArrayList List_ran = new ArrayList();
        private XmlDocument roleListDocument = new XmlDocument();

        /// <summary>
        /// Taken from the textdata mode attribute by SetXmlList; "phrase" forces book order, a
        /// single repeat and no mark or kana in Window_Loaded and DisplayWordFlashCard, and limits
        /// which settings SetSettingData stores.
        /// </summary>
        private String Mode = "word";                   //word or phrase;
        /// <summary>
        /// Handed to FlashCardMediaPlay as its element name; SetXmlList switches it to "phrase" for
        /// phrase data before fontsLoadComplete builds the player that receives it.
        /// </summary>
        private string palyModeElementName = "normal";  //WAVファイル検索文字列(normal or phrase)

        /// <summary>
        /// Flashファイルのパス。
        /// </summary>
        public string ContentsPath { get; protected set; }
        protected string tempContentObjectPath;

        protected string fitType;

        /// <summary>
        /// XmlReaderオブジェクト。
        /// </summary>
        private XmlReader xmlReader;

        /// <summary>
        /// XmlDocumentオブジェクト。
        /// </summary>
        private XmlDocument xmlData;

        /// <summary>
        /// XmlDataファイルのパス。
        /// </summary>
        private string xmlDataPath;

        /// <summary>
        /// XmlDataファイル内の単語リスト。
        /// </summary>
        private XmlNodeList wordList;

        /// <summary>
        /// 表示するカードのリスト。
        /// </summary>
        private string[,] BaseWordList;

        /// <summary>
        /// Playback state read by the button handlers, repeatCheck and SetButtonEnabled: 0 means
        /// stopped with the settings panel shown, 1 means playing, and 2 means paused or stepping
        /// by hand.
        /// </summary>
        private int flg_stop_play_pause = 0;
        /// <summary>
        /// Set only by the Pause button and cleared by Play, Stop, Next and Back; while it is set
        /// at the first card, Back stays enabled and re-shows the current card instead of stepping
        /// back.
        /// </summary>
        private bool flg_media_pause = false;

        /// <summary>
        /// 再生するファイルパス。
        /// </summary>
        public string PlayMediaFile { get; private set; }

        /// <summary>
        /// Becomes true in loadCompleteSetButtonEnabled once the movie and its fonts are ready;
        /// until then the Auto and Manual radio handlers do not call SetButtonEnabled.
        /// </summary>
        private bool flg_flash_load = false;

        /// <summary>
        /// メディア再生
        /// </summary>
        private Dorlania.CYTETEC.Presentation.Common.Media.FlashCardMediaPlay flashCardMediaPlay;

        /// <summary>
        /// 表示選択
        /// </summary>
        private int add_display_card = 0;
        /// <summary>
        /// Invoked by repeatCheck in auto mode once a card's clip and gap are over;
        /// fontsLoadComplete attaches goNext, which plays and shows the row at add_display_card.
        /// </summary>
        public EventHandler GoNext;
        
        /// <summary>
        /// タイマ
        /// </summary>
        private DispatcherTimer displayTimer = new DispatcherTimer();
        /// <summary>
        /// Times the gap after a clip in auto mode; SilenceTime replaces it with a new timer for
        /// each gap, and pause, stop and unload stop the current one.
        /// </summary>
        private DispatcherTimer silenceTimer = new DispatcherTimer();

        /// <summary>
        /// Created once in fontsLoadComplete with a 10 ms interval; each tick raises
        /// PropertyChanged for both bound properties, and that refresh is what runs the end-of-clip
        /// check in PropTimeText.
        /// </summary>
        DispatcherTimer dsTimer;
        /// <summary>
        /// 表示時間
        /// </summary>
        private double DisplayTimeSpan;
        /// <summary>
        /// ｎ秒間
        /// </summary>
        private double SilenceTimeSpan;

        /// <summary>
        /// このクラスへの参照
        /// </summary>
        private static FlashCardWindow _formInstance;

        /// <summary>
        /// 書籍設定
        /// </summary>
        private BookSettingData bookSettingData;
        /// <summary>
        /// Flash card section of the book settings; SetVariableSettingData copies it into the
        /// controls on load and SetSettingData writes the controls back into it on unload.
        /// </summary>
        private FlashCardSettingData flashCardSettingData;

        #region 設定項目
        /// <summary>
        /// ブックカードの言語数の初期値
        /// </summary>
        private bool card1 = false;
        /// <summary>
        /// card1 to card3 say which of the three card slots produce rows; SetSettingStatus sets
        /// them from a preset or the custom checkboxes, and CountCard and SetWordList read them.
        /// </summary>
        private bool card2 = false;
        private bool card3 = false;

        /// <summary>
        /// サウンドON・OFF初期値
        /// </summary>
        private bool card1Mute = true;
        /// <summary>
        /// A true mute flag is written into column 6 of each row built for that card, and MuteOnOff
        /// silences the media while that row is shown.
        /// </summary>
        private bool card2Mute = true;
        private bool card3Mute = true;

        /// <summary>
        /// ブックカードの言語の初期値
        /// </summary>
        private int card1Language = 0;
        /// <summary>
        /// Language codes per card: 0 English, 1 Japanese, 2 both; they become column 0 of each row
        /// and choose the DisplayWord call and the text column shown.
        /// </summary>
        private int card2Language = 0;
        private int card3Language = 0;

        /// <summary>
        /// マーク・カナ設定
        /// </summary>
        private bool markCheck = false;
        private bool kanaCheck = false;
        #endregion

        /// <summary>
        /// ワードリストの個数
        /// </summary>
        private int wordList_count;

        /// <summary>
        /// ランダム用
        /// </summary>
        private int rand_max;
        /// <summary>
        /// UniqueRandom(int, int) sets these: values run from rand_min to rand_max - 1, and
        /// rand_range is the number of those values and of the slots in check.
        /// </summary>
        private int rand_min;
        private int rand_range;
        /// <summary>
        /// check[i] is true once the value i + rand_min has been drawn in the current round.
        /// </summary>
        private bool[] check;
        private Random rand;
        /// <summary>
        /// Slot index of the last value drawn; the next draw starts its scan at the slot after it.
        /// </summary>
        private int last_num;
        /// <summary>
        /// Number of values not yet drawn; at 0, UniqueRandom() returns rand_min - 1.
        /// </summary>
        private int remain;


        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="settingData">設定値のオブジェクト。</param>
        /// <param name="contentsPath">表示内容ファイルのフルパス。</param>
        /// <param name="fitType">表示のフィット方法。</param>
        /// <param name="title">ウィンドウのタイトル。</param>
        public FlashCardWindow(BookSettingData settingData, string contentsPath, string fitType = "fit", string title = "")
        {
            // This player receives the fields as they stand before InitializeComponent and before
            // any XML is loaded; fontsLoadComplete later replaces it with one built from the
            // loaded document.
            flashCardMediaPlay = new FlashCardMediaPlay(this.xmlDataPath, this.xmlData, this.media, this.sliderSeek, this.sliderProgress, this.textBlockTime, this.palyModeElementName);
            
            InitializeComponent();
            uCFlashCardSetting.Visibility = Visibility.Visible;
            // The static instance points to the most recently constructed window.
            FlashCardWindowInstance = this;
            this.Title = title ?? "";

            this.bookSettingData = settingData;
            this.ContentsPath = contentsPath;
            // Tag keeps the path the caller passed in, even after ContentsPath is reassigned.
            this.Tag = this.ContentsPath;

            // xmlDataPath keeps the XML path, while ContentsPath is later overwritten with the
            // extracted movie path in firstSettingFrashCard.
            this.xmlDataPath = contentsPath;
            this.TargetFilePath = contentsPath;
            this.fitType = fitType;

            this.flashCardSettingData = this.bookSettingData.flashCardSettingData;

            // SystemEvents is static, so this subscription holds a reference to the window until
            // Window_Closed removes it.
            SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(systemEvents_UserPreferenceChanged);

            // For these three start types the window-state toggle buttons are hidden; any other
            // start type keeps them.
            switch (InitializePresentation.StartType)
            {
                case ConstMembers.StartType.English:
                case ConstMembers.StartType.Japanese:
                case ConstMembers.StartType.Social:
                    this.buttonWindowStateLeft.Visibility = Visibility.Collapsed;
                    this.buttonWindowStateRight.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// Mirrors the language setting in the card panels and per-card icons. A checked preset
        /// radio button sets all panels and returns; only when no preset is checked does the method
        /// use the custom checkboxes, treating the three cards one by one. A card's music icon ends
        /// up visible exactly when SetSettingStatus makes that card muted: the JpnEng preset, for
        /// example, shows it on card 1, whose sound SetSettingStatus turns off.
        /// </summary>
        protected void languageTypeChanged(object sender, RoutedEventArgs e)
        {
            if (this.uCFlashCardSetting.radioButton_Eng.IsChecked == true)
            {
                this.stackPanelCard1.Visibility = Visibility.Visible;
                this.stackPanelCard2.Visibility = Visibility.Collapsed;
                this.stackPanelCard3.Visibility = Visibility.Collapsed;
                this.imageCard1Music.Visibility = Visibility.Hidden;
                this.imageCard1Eng.Visibility = Visibility.Visible;
                this.imageCard1Jpn.Visibility = Visibility.Hidden;
                this.imageCard1EngJpn.Visibility = Visibility.Hidden;
                return;
            }
            else if (this.uCFlashCardSetting.radioButton_Jpn.IsChecked == true)
            {
                this.stackPanelCard1.Visibility = Visibility.Visible;
                this.stackPanelCard2.Visibility = Visibility.Collapsed;
                this.stackPanelCard3.Visibility = Visibility.Collapsed;
                this.imageCard1Music.Visibility = Visibility.Hidden;
                this.imageCard1Eng.Visibility = Visibility.Hidden;
                this.imageCard1Jpn.Visibility = Visibility.Visible;
                this.imageCard1EngJpn.Visibility = Visibility.Hidden;
                return;
            }
            else if (this.uCFlashCardSetting.radioButton_JpnEng.IsChecked == true)
            {
                this.stackPanelCard1.Visibility = Visibility.Visible;
                this.stackPanelCard2.Visibility = Visibility.Visible;
                this.stackPanelCard3.Visibility = Visibility.Collapsed;
                this.imageCard1Music.Visibility = Visibility.Visible;
                this.imageCard1Eng.Visibility = Visibility.Hidden;
                this.imageCard1Jpn.Visibility = Visibility.Visible;
                this.imageCard1EngJpn.Visibility = Visibility.Hidden;
                this.imageCard2Music.Visibility = Visibility.Hidden;
                this.imageCard2Eng.Visibility = Visibility.Visible;
                this.imageCard2Jpn.Visibility = Visibility.Hidden;
                this.imageCard2EngJpn.Visibility = Visibility.Hidden;
                return;
            }
            else if (this.uCFlashCardSetting.radioButton_EngJpn.IsChecked == true)
            {
                this.stackPanelCard1.Visibility = Visibility.Visible;
                this.stackPanelCard2.Visibility = Visibility.Visible;
                this.stackPanelCard3.Visibility = Visibility.Collapsed;
                this.imageCard1Music.Visibility = Visibility.Hidden;
                this.imageCard1Eng.Visibility = Visibility.Visible;
                this.imageCard1Jpn.Visibility = Visibility.Hidden;
                this.imageCard1EngJpn.Visibility = Visibility.Hidden;
                this.imageCard2Music.Visibility = Visibility.Hidden;
                this.imageCard2Eng.Visibility = Visibility.Hidden;
                this.imageCard2Jpn.Visibility = Visibility.Visible;
                this.imageCard2EngJpn.Visibility = Visibility.Hidden;
                return;
            }
            else if (this.uCFlashCardSetting.uCFlashCardCustom.checkBox_Card1.IsChecked == true)
            {
                this.stackPanelCard1.Visibility = Visibility.Visible;
                // A checked mute box hides the music icon; SetSettingStatus treats the same
                // checked state as sound on.
                if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType1.checkBox_CardMute.IsChecked == true)
                {
                    this.imageCard1Music.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.imageCard1Music.Visibility = Visibility.Visible;
                }
                // If none of the three language radios is checked, the card's text icons keep
                // their previous visibility.
                if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType1.radioButton_CardEnglish.IsChecked == true)
                {
                    this.imageCard1Eng.Visibility = Visibility.Visible;
                    this.imageCard1Jpn.Visibility = Visibility.Hidden;
                    this.imageCard1EngJpn.Visibility = Visibility.Hidden;
                }
                else if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType1.radioButton_CardJapanese.IsChecked == true)
                {
                    this.imageCard1Eng.Visibility = Visibility.Hidden;
                    this.imageCard1Jpn.Visibility = Visibility.Visible;
                    this.imageCard1EngJpn.Visibility = Visibility.Hidden;
                }
                else if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType1.radioButton_Card1EngJpn.IsChecked == true)
                {
                    this.imageCard1Eng.Visibility = Visibility.Hidden;
                    this.imageCard1Jpn.Visibility = Visibility.Hidden;
                    this.imageCard1EngJpn.Visibility = Visibility.Visible;
                }
            }
            else
            {
                this.stackPanelCard1.Visibility = Visibility.Collapsed;
            }

            if (this.uCFlashCardSetting.uCFlashCardCustom.checkBox_Card2.IsChecked == true)
            {
                this.stackPanelCard2.Visibility = Visibility.Visible;
                if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType2.checkBox_CardMute.IsChecked == true)
                {
                    this.imageCard2Music.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.imageCard2Music.Visibility = Visibility.Visible;
                }
                if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType2.radioButton_CardEnglish.IsChecked == true)
                {
                    this.imageCard2Eng.Visibility = Visibility.Visible;
                    this.imageCard2Jpn.Visibility = Visibility.Hidden;
                    this.imageCard2EngJpn.Visibility = Visibility.Hidden;
                }
                else if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType2.radioButton_CardJapanese.IsChecked == true)
                {
                    this.imageCard2Eng.Visibility = Visibility.Hidden;
                    this.imageCard2Jpn.Visibility = Visibility.Visible;
                    this.imageCard2EngJpn.Visibility = Visibility.Hidden;
                }
                else if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType2.radioButton_Card1EngJpn.IsChecked == true)
                {
                    this.imageCard2Eng.Visibility = Visibility.Hidden;
                    this.imageCard2Jpn.Visibility = Visibility.Hidden;
                    this.imageCard2EngJpn.Visibility = Visibility.Visible;
                }
            }
            else
            {
                this.stackPanelCard2.Visibility = Visibility.Collapsed;
            }

            if (this.uCFlashCardSetting.uCFlashCardCustom.checkBox_Card3.IsChecked == true)
            {
                this.stackPanelCard3.Visibility = Visibility.Visible;
                if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType3.checkBox_CardMute.IsChecked == true)
                {
                    this.imageCard3Music.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.imageCard3Music.Visibility = Visibility.Visible;
                }

                if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType3.radioButton_CardEnglish.IsChecked == true)
                {
                    this.imageCard3Eng.Visibility = Visibility.Visible;
                    this.imageCard3Jpn.Visibility = Visibility.Hidden;
                    this.imageCard3EngJpn.Visibility = Visibility.Hidden;
                }
                else if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType3.radioButton_CardJapanese.IsChecked == true)
                {
                    this.imageCard3Eng.Visibility = Visibility.Hidden;
                    this.imageCard3Jpn.Visibility = Visibility.Visible;
                    this.imageCard3EngJpn.Visibility = Visibility.Hidden;
                }
                else if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType3.radioButton_Card1EngJpn.IsChecked == true)
                {
                    this.imageCard3Eng.Visibility = Visibility.Hidden;
                    this.imageCard3Jpn.Visibility = Visibility.Hidden;
                    this.imageCard3EngJpn.Visibility = Visibility.Visible;
                }
            }
            else
            {
                this.stackPanelCard3.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Windowが表示されたときに発生するイベント。
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param>
        protected virtual void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.buttonPlay.Visibility = Visibility.Visible;
            this.buttonPause.Visibility = Visibility.Collapsed;
            this.buttonSpeedUp.IsEnabled = true;
            this.buttonSpeedDown.IsEnabled = true;
            // XML前処理（数字の読み上げなど）
            this.transformXml();

            // SetXmlList needs xmlData from transformXml, and RandomSet needs the word count from
            // SetXmlList, so these calls keep this order.
            this.SetXmlList();
            // With 1 and Count + 1 the order list covers positions 1 to Count; it is built from
            // the order radios as they stand before SetVariableSettingData loads the saved values,
            // and stopMedia and the Book and Random handlers rebuild it later.
            this.RandomSet(1, this.wordList.Count + 1);
            
            // Click is raised by user clicks and not by the IsChecked assignments in
            // SetVariableSettingData, so these four handlers run only on real interaction.
            this.uCFlashCardSetting.RadioButton_Manual.Click += new RoutedEventHandler(this.RadioButton_Manual_Click);
            this.uCFlashCardSetting.RadioButton_Auto.Click += new RoutedEventHandler(this.RadioButton_Auto_Click);
            this.uCFlashCardSetting.RadioButton_Book.Click += new RoutedEventHandler(this.RadioButton_Book_Click);
            this.uCFlashCardSetting.RadioButton_Random.Click += new RoutedEventHandler(this.RadioButton_Random_Click);

            // Checked is raised on programmatic changes too, so loading the saved settings below
            // already runs these handlers and lays out the card panels.
            this.uCFlashCardSetting.RadioButton_Manual.Checked += new RoutedEventHandler(this.RadioButton_Manual_Click);
            this.uCFlashCardSetting.radioButton_Eng.Checked += new RoutedEventHandler(this.languageTypeChanged);
            this.uCFlashCardSetting.radioButton_Jpn.Checked += new RoutedEventHandler(this.languageTypeChanged);
            this.uCFlashCardSetting.radioButton_JpnEng.Checked += new RoutedEventHandler(this.languageTypeChanged);
            this.uCFlashCardSetting.radioButton_EngJpn.Checked += new RoutedEventHandler(this.languageTypeChanged);
            this.uCFlashCardSetting.radioButton_Custom.Checked += new RoutedEventHandler(this.languageTypeChanged);

            this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType1.SettingChanged += new RoutedEventHandler(this.languageTypeChanged);
            this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType2.SettingChanged += new RoutedEventHandler(this.languageTypeChanged);
            this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType3.SettingChanged += new RoutedEventHandler(this.languageTypeChanged);

            // languageTypeChanged only sets visibility from the current check states, so running
            // it several times for one event leaves the same result.
            this.uCFlashCardSetting.uCFlashCardCustom.SettingChanged += new RoutedEventHandler(this.languageTypeChanged);
            this.uCFlashCardSetting.uCFlashCardCustom.SettingChanged += new RoutedEventHandler(this.languageTypeChanged);
            this.uCFlashCardSetting.uCFlashCardCustom.SettingChanged += new RoutedEventHandler(this.languageTypeChanged);

            // The handlers are attached first so that the loaded values trigger the visibility and
            // button handlers.
            this.SetVariableSettingData();

            // Next stays disabled until loadCompleteSetButtonEnabled calls SetButtonEnabled after
            // the movie and fonts have loaded.
            this.buttonNext.IsEnabled = false;

            // Only the first text element is checked: if it has no pronunciation/kana, the kana
            // option is hidden and cleared for the whole list. Indexing element 0 needs at least
            // one text element.
            if (this.wordList[0].SelectSingleNode("pronunciation/kana") == null)
            {
                this.uCFlashCardSetting.Border_Kana.Visibility = Visibility.Collapsed;
                this.kanaCheck = false;
                this.uCFlashCardSetting.CheckBox_Kana.IsChecked = false;
            }

            this.unit.Text = "Words";
            this.Border_PlayMode.Visibility = Visibility.Visible;
            this.TextBlock_PlayMode.Visibility = Visibility.Visible;
            this.setPlay.Visibility = Visibility.Visible;
            // Phrase data forces book order and a single repeat, turns mark and kana off and hides
            // those options together with the play-mode border.
            if (this.Mode == "phrase")
            {
                this.uCFlashCardSetting.textBlockMode.Text = "フレーズ";
                this.uCFlashCardSetting.Border_Play.Visibility = Visibility.Collapsed;
                this.uCFlashCardSetting.RadioButton_Book.IsChecked = true;
                this.uCFlashCardSetting.Border_Mark.Visibility = Visibility.Collapsed;
                this.markCheck = false;
                this.uCFlashCardSetting.Border_Kana.Visibility = Visibility.Collapsed;
                this.kanaCheck = false;
                this.uCFlashCardSetting.Border_Repate.Visibility = Visibility.Collapsed;
                this.uCFlashCardSetting.RadioButton_One.IsChecked = true;
                this.unit.Text = "Phrases";
                this.Border_PlayMode.Visibility = Visibility.Collapsed;
            }

            // The movie is extracted and loaded last, after the data and settings are in place;
            // its callbacks complete the setup.
            this.firstSettingFrashCard();
        }

        /// <summary>
        /// Keeps the two window-state buttons in step with WindowState when the size changes by
        /// other means, such as the title bar. The Tag holds the last known state: "max" while the
        /// window is Normal switches both buttons to offer maximizing, and the final check sets
        /// "max" whenever the window is maximized.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            switch (this.buttonWindowStateRight.Tag.ToString())
            {
                case "max":
                    if (this.WindowState == WindowState.Normal)
                    {
                        this.buttonWindowStateRight.Tag = "noarml";
                        this.buttonWindowStateRight.Content = "最大化";
                        this.buttonWindowStateLeft.Tag = "noarml";
                        this.buttonWindowStateLeft.Content = "最大化";
                    }
                    break;
                case "normal":
                    if (this.WindowState == WindowState.Maximized)
                    {
                        this.buttonWindowStateRight.Tag = "max";
                        this.buttonWindowStateRight.Content = "小さく表示";
                        this.buttonWindowStateLeft.Tag = "max";
                        this.buttonWindowStateLeft.Content = "小さく表示";
                    }
                    break;
            }

            if (this.WindowState == WindowState.Maximized)
            {
                this.buttonWindowStateRight.Tag = "max";
                this.buttonWindowStateRight.Content = "小さく表示";
                this.buttonWindowStateLeft.Tag = "max";
                this.buttonWindowStateLeft.Content = "小さく表示";
            }
        }

        /// <summary>
        /// 画面状態切り替えボタンが押されたときに発生するイベント。
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param>
        private void buttonWindowState_Click(object sender, RoutedEventArgs e)
        {
            // Any Tag other than "max" falls to the default branch and maximizes, so the tag
            // written on restore only has to differ from "max".
            switch (this.buttonWindowStateRight.Tag.ToString())
            {
                case "max":
                    this.WindowState = WindowState.Normal;
                    this.buttonWindowStateRight.Tag = "noarml";
                    this.buttonWindowStateRight.Content = "最大化";
                    this.buttonWindowStateLeft.Tag = "noarml";
                    this.buttonWindowStateLeft.Content = "最大化";
                    break;

                case "normal":
                default:
                    this.WindowState = WindowState.Maximized;
                    this.buttonWindowStateRight.Tag = "max";
                    this.buttonWindowStateRight.Content = "小さく表示";
                    this.buttonWindowStateLeft.Tag = "max";
                    this.buttonWindowStateLeft.Content = "小さく表示";
                    break;
            }
        }

        /// <summary>
        /// ウィンドウ座標が変更されたときに発生するイベント。
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param>
        private void Window_LocationChanged(object sender, EventArgs e)
        {
            this.UpdateLayout();
        }

        /// <summary>
        /// ウィンドウを閉じて処理を終了するボタンが押下されたときに発生するイベント。
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param>
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Windowが閉じられたときに発生するイベント。
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param>
        protected virtual void Window_Closed(object sender, EventArgs e)
        {
            // The reader opened in transformXml stays open for the window's lifetime and is closed
            // here.
            if (this.xmlReader != null)
            {
                this.xmlReader.Close();
            }

            this.uCFlashControl.Dispose();

            // A new delegate for the same method and target compares equal to the one added, so
            // this removes the subscription made in the constructor and lets the window be
            // collected.
            SystemEvents.UserPreferenceChanged -= new UserPreferenceChangedEventHandler(this.systemEvents_UserPreferenceChanged);
            
            // Owner is used without a check, so whoever opens this window must set it.
            this.Owner.Activate();
        }

        /// <summary>
        /// 親要素から削除されたときに発生するイベント。
        /// </summary>
        /// <param name="sender">発生源。</param>
        /// <param name="e">イベントデータ。</param>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // メディアのタイマコールバック処理を明示的に破棄する。
            if (this.dsTimer != null)
            {
                this.dsTimer.Stop();
            }
            if (this.blankTimer != null)
            {
                this.blankTimer.Stop();
            }
            if (this.displayTimer != null)
            {
                this.displayTimer.Stop();
            }
            if (this.silenceTimer != null)
            {
                this.silenceTimer.Stop();
            }
            // The media is closed only when a source was loaded into it.
            if (this.flashCardMediaPlay.media != null && this.flashCardMediaPlay.media.Source != null)
            {
                this.flashCardMediaPlay.media.Close();
            }
            // Settings are written back on unload, so changes made on the settings panel carry
            // over to the next window.
            SetSettingData();
        }

        #region メソッド

        /// <summary>
        /// Flashファイルを一時領域に読み込む。
        /// </summary>
        private void firstSettingFrashCard()
        {
            string tempReaderPath = Path.GetTempPath();
            // The movie is written to a fixed file name under the temp work folder on each call.
            var temp_file = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.TempWrokPath, "FlashCard.swf");

            // CardType(swfファイルのパス、認証コード不要)
            if (!this.uCFlashControl.ExtractView(Dorlania.CYTETEC.Common.FlashLoader.ConstMembers.ViewType.FlashCard, temp_file))
            {
                // On a failed extraction the method returns quietly; the Flash event is never
                // attached, so neither load callback and thus no fontsLoadComplete runs.
                return;
            }

            // From here ContentsPath names the extracted movie, not the XML file.
            this.ContentsPath = temp_file;

            if (!string.IsNullOrEmpty(this.ContentsPath))
            {
                try
                {
                    // The handler is attached before LoadFlashCard is called, so callbacks raised
                    // during the load reach it.
                    this.uCFlashControl.FlashEvent += new UCFlashControl.FlashEventHandler(this.uCFlashControl_FlashEvent);
                    if (!this.uCFlashControl.LoadFlashCard())
                    {
                        // A false result is turned into an exception so that both failure kinds
                        // end in the same message.
                        throw new Exception();
                    }
                }
                catch
                {
                    Classes.MessageBoxEx.Show(this, "読み込みファイルにエラーが発生しました");
                }
            }
        }

        /// <summary>
        /// 読み上げムービー用の前処理を施されたXMLを作成する。
        /// </summary>
        private void transformXml()
        {
            // 英数字の読み方を適正化するためにXSLTで変換し、メモリストリームに書出す。
            XmlReaderSettings xrs = new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment, IgnoreWhitespace = true, IgnoreComments = true };
            // Fragment conformance lets the reader accept more than one top-level element; the
            // reader is kept in a field and closed in Window_Closed.
            this.xmlReader = XmlReader.Create(this.xmlDataPath, xrs);
            // xmlData starts empty; if the start type matches none of the cases it stays empty and
            // SetXmlList finds no text elements.
            this.xmlData = new XmlDocument();
            XslCompiledTransform xslt = null;
            EmbeddedResourceResolver embeddedResourceResolver = null;
            XsltArgumentList xsltArgumentList = null;
            switch (InitializePresentation.StartType)
            {
                // 英語
                case ConstMembers.StartType.English:
                    // Japanese and Social come here too: every start type turns the file into
                    // textdata, which SetXmlList reads.
                    xslt = new XslCompiledTransform();
                    embeddedResourceResolver = new EmbeddedResourceResolver();
                    xsltArgumentList = new XsltArgumentList();

                    try
                    {
                        // The stylesheet name is resolved through EmbeddedResourceResolver, and
                        // TrustedXslt enables script blocks and the document() function in the
                        // stylesheet.
                        xslt.Load("SentenceFlashCardFormat.xslt", XsltSettings.TrustedXslt, embeddedResourceResolver);
                    }
                    catch (Exception ex)
                    {
                        // A load failure is shown in a message box with the full exception text.
                        Classes.MessageBoxEx.Show(this, ex.ToString());
                    }
                    // Both stylesheet parameters are passed as 1 in the empty namespace.
                    xsltArgumentList.AddParam("english", "", 1);
                    xsltArgumentList.AddParam("japanese", "", 1);
                    break;

                // 日本語
                case ConstMembers.StartType.Japanese:
                    goto case ConstMembers.StartType.English;

                // 社会
                case ConstMembers.StartType.Social:
                    goto case ConstMembers.StartType.English;
            }

            // Both are null only when no case matched, and then xmlData is left empty.
            if (xsltArgumentList != null && xslt != null)
            {
                using (MemoryStream mStream = new MemoryStream())
                {
                    // The result is written to memory and rewound to the start so that
                    // XmlDocument.Load reads it from the beginning.
                    xslt.Transform(this.xmlReader, xsltArgumentList, mStream);
                    mStream.Seek(0, SeekOrigin.Begin);

                    this.xmlData.Load(mStream);
                }
            }
        }

        /// <summary>
        /// Flashとの連携イベントが発生したときに発生するイベント。
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param>
        protected void uCFlashControl_FlashEvent(object sender, FlashEventArgs e)
        {
            // A null argument list is reported and ignored whatever the function name.
            if (e.Arguments == null)
            {
                Classes.MessageBoxEx.Show(this, "Flashコンテンツから不正な値を受け取りました。");
                return;
            }

            try
            {
                // Only these two callback names are handled; any other name is ignored.
                switch (e.FunctionName)
                {
                    case "FlashLoadComplete":
                        this.flashLoadComplete();
                        break;
                    case "FontsLoadComplete":
                        bool fontsLoadCompResult;
                        // Arguments is taken as an object array whose first item's text must parse
                        // as a bool; if it does not, nothing happens.
                        if (bool.TryParse(((object[])e.Arguments)[0].ToString(), out fontsLoadCompResult))
                        {
                            this.fontsLoadComplete(fontsLoadCompResult);
                        }
                        break;
                }
            }
            catch
            {
                // Any exception from the handlers, including a cast or index failure on Arguments,
                // ends in this one message.
                Classes.MessageBoxEx.Show(this, "エラーが発生しました。\n\nFlashとの連携に失敗しました。");
            }
        }

        /// <summary>
        /// Flashファイルの読込完了イベントが発生したときに発生するイベント。
        /// </summary>
        /// <returns>処理結果（正常：true、異常：false）。</returns>
        private object flashLoadComplete()
        {
            try
            {
                // Embedding the fonts is the only work done after the movie loads; an exception
                // shows its message and yields false.
                this.embedFont();

            }
            catch (Exception ex)
            {
                Classes.MessageBoxEx.Show(this, ex.Message);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Flashファイル内のフォント読込完了イベントが発生したときに発生するイベント。
        /// </summary>
        /// <param name="result">正常：true、異常：false。</param>
        /// <returns>処理結果（正常：true、異常：false）。</returns>
        private object fontsLoadComplete(bool result)
        {
            // The window is enabled whatever result the movie reports.
            this.IsEnabled = true;
            try
            {
                // Built again now that xmlData holds the transformed document and
                // InitializeComponent has created the named controls; this instance replaces the
                // one from the constructor.
                this.flashCardMediaPlay = new Common.Media.FlashCardMediaPlay(this.xmlDataPath, this.xmlData, this.media, this.sliderSeek, this.sliderProgress, this.textBlockTime, this.palyModeElementName);

                // PlayMediaFile is first assigned two steps below from playTextView, so on the
                // first call the player is initialised with null.
                this.flashCardMediaPlay.playerInitialize(this.PlayMediaFile);

                // The null check keeps a repeated callback from starting a second 10 ms timer.
                if (this.dsTimer == null)
                {
                    dsTimer = new DispatcherTimer();
                    dsTimer.Interval = TimeSpan.FromMilliseconds(10);
                    dsTimer.Tick += new EventHandler(dstimer_Tick);
                    dsTimer.Start();
                }

                // プロパティのバインド処理
                Binding bindingSlider = new Binding();
                // Both bindings use this window as their source, so each PropertyChanged refreshes
                // the slider from PropSliderValue and reads PropTimeText, whose getter runs the
                // end-of-clip logic.
                bindingSlider.Source = this;
                bindingSlider.Path = new PropertyPath("PropSliderValue");
                Binding bindingTimeText = new Binding();
                bindingTimeText.Source = this;
                bindingTimeText.Path = new PropertyPath("PropTimeText");
                // SetBinding replaces any binding already set on these two properties.
                BindingOperations.SetBinding(this.sliderProgress, Slider.ValueProperty, bindingSlider);
                BindingOperations.SetBinding(this.textBlockTime, TextBlock.TextProperty, bindingTimeText);

                // The player is moved to the first text element before its view is prepared;
                // playTextView returns the media path kept in PlayMediaFile, which repeatCheck
                // needs to be non-empty.
                this.flashCardMediaPlay.setFirstTextElementData();

                this.PlayMediaFile = flashCardMediaPlay.playTextView(this.flashCardMediaPlay.nowPlayingID, true);

                GoNext += new EventHandler(this.goNext);

                this.loadCompleteSetButtonEnabled();
            }
            catch (Exception ex)
            {
                Classes.MessageBoxEx.Show(this, ex.Message);

                return false;
            }

            return true;
        }

        /// <summary>
        /// ロードコンプリート時のボタンセット
        /// </summary>
        public void loadCompleteSetButtonEnabled()
        {
            // Timed display only runs in auto mode, so manual mode starts with Play, Back and the
            // two timing combos disabled, and auto mode enables them.
            if (this.uCFlashCardSetting.RadioButton_Manual.IsChecked == true)
            {
                this.buttonPlay.IsEnabled = false;
                this.buttonBack.IsEnabled = false;
                this.uCFlashCardSetting.ComboBox_DisplayTime.IsEnabled = false;
                this.uCFlashCardSetting.ComboBox_SilenceTime.IsEnabled = false;
            }
            else
            {
                this.buttonPlay.IsEnabled = true;
                this.buttonBack.IsEnabled = true;
                this.uCFlashCardSetting.ComboBox_DisplayTime.IsEnabled = true;
                this.uCFlashCardSetting.ComboBox_SilenceTime.IsEnabled = true;
            }
            this.buttonStop.IsEnabled = true;

            this.SetButtonEnabled();
            
            if (this.Mode == "phrase")
            {
                // The movie is told about phrase mode once, right after loading.
                this.uCFlashControl.CallFunction("SetMode", "phrase");
            }

            // The movie stays hidden until a start, play or next button shows it, and it takes the
            // settings panel's size so the two can swap in place.
            this.uCFlashControl.Visibility = Visibility.Hidden;
            this.uCFlashControl.Width = this.uCFlashCardSetting.Width;
            this.uCFlashControl.Height = this.uCFlashCardSetting.Height;

            this.flg_flash_load = true;
        }

        /// <summary>
        /// フォントを埋め込む。
        /// </summary>
        private bool embedFont()
        {
            // Social sets no font file, so the name passed to CombinePath stays empty.
            string fontFilePath = "";
            switch (InitializePresentation.StartType)
            {
                case ConstMembers.StartType.Japanese:
                    fontFilePath = "JapaneseFonts.swf";
                    break;

                case ConstMembers.StartType.English:
                    fontFilePath = "EnglishFonts.swf";
                    break;

                case ConstMembers.StartType.Social:
                    break;
            }
            // A null or empty combined path makes the method return false without calling the
            // movie.
            var swf_file_path = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, InitializePresentation.TempWrokPath, fontFilePath);
            if (!string.IsNullOrEmpty(swf_file_path))
            {
                this.uCFlashControl.CallFunction("EmbedFont", new object[] { swf_file_path });
            }
            else
            {
                // swfを検索出来ませんでした。
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// 単語フラッシュカードを作る
        /// </summary>
        private void DisplayWordFlashCard()
        {
            // Shows the row at add_display_card in the movie. Column 0 picks the layout: "0" shows
            // column 1 alone, "1" shows column 2 alone with mark and kana off, and any other code
            // shows both columns. In auto mode the method also starts the display timer and then
            // moves add_display_card on, so afterwards the index points one past the card on
            // screen.
            string word_eng_jpn_card1 = "";
            string word_eng_jpn_card2 = "";
            string word_eng = "";
            string word_jpn = "";

            // Mark and kana are re-read from the checkboxes for every card, so turning them off
            // for a Japanese card or in phrase mode does not carry over to the next card.
            this.SetSettingStatusPronunciation();

            if (Mode == "phrase")
            {
                this.markCheck = false;
                this.kanaCheck = false;
            }

            if (this.BaseWordList[this.add_display_card, 0] == "0")
            {
                word_eng_jpn_card1 = this.BaseWordList[this.add_display_card, 1];
            }
            else if (this.BaseWordList[this.add_display_card, 0] == "1")
            {
                word_eng_jpn_card1 = this.BaseWordList[this.add_display_card, 2];
                this.markCheck = false;
                this.kanaCheck = false;
            }
            else
            {
                word_eng = this.BaseWordList[this.add_display_card, 1];
                word_jpn = this.BaseWordList[this.add_display_card, 2];
            }

            // SetFlg gets the numeric language code and the final mark and kana flags before the
            // old word is cleared and the new one drawn; column 0 must hold a number for
            // int.Parse.
            this.uCFlashControl.CallFunction("SetFlg", int.Parse(this.BaseWordList[this.add_display_card, 0]), this.markCheck, this.kanaCheck);
            this.uCFlashControl.CallFunction("ResetWord");

            if (this.BaseWordList[this.add_display_card, 0] == "0")
            {
                this.uCFlashControl.CallFunction("DisplayWord", word_eng_jpn_card1, this.BaseWordList[this.add_display_card, 3], this.BaseWordList[this.add_display_card, 4]);
            }
            else if (this.BaseWordList[this.add_display_card, 0] == "1")
            {
                this.uCFlashControl.CallFunction("DisplayWord", word_eng_jpn_card1, this.BaseWordList[this.add_display_card, 3], this.BaseWordList[this.add_display_card, 4]);
            }
            else
            {
                // The combined layout passes English and Japanese text separately; columns 3 and 4
                // carry mark and kana in every layout.
                this.uCFlashControl.CallFunction("DisplayWord_engjpn", word_eng, word_jpn, this.BaseWordList[this.add_display_card, 3], this.BaseWordList[this.add_display_card, 4]);
            }

            if (this.uCFlashCardSetting.RadioButton_Auto.IsChecked == true)
            {
                this.DisplayTime();
            }
            // Column 7 is the word's position in the display order, so the counter counts words,
            // not rows: with two cards and repeat Two, four rows in a row show the same number out
            // of wordList.Count.
            this.numerator.Text = ((int.Parse(this.BaseWordList[this.add_display_card, 7])) + 1).ToString();
            this.denominator.Text = this.wordList.Count.ToString();
            if (this.uCFlashCardSetting.RadioButton_Auto.IsChecked == true)
            {
                // Manual mode leaves the index on the card shown; Next and Back move it
                // themselves.
                this.add_display_card++;
            }
        }

        /// <summary>
        /// 単語フラッシュカードの表示をリセット
        /// </summary>
        private void DisplayWordReset()
        {
            // Returns to the first row, clears the card in the movie and sets the state to
            // stopped; timers and media are left to the caller.
            this.add_display_card = 0;
            this.uCFlashControl.CallFunction("ResetWord");
            this.flg_stop_play_pause = 0;
        }

        /// <summary>
        /// 表示設定
        /// </summary>
        private void SetSettingStatus()
        {

            // Turns the language setting into per-card flags for CountCard and SetWordList.
            // Presets set all three cards: English alone and Japanese alone use card 1 only, while
            // EngJpn and JpnEng add card 2 in the other language. In JpnEng card 1 is muted, so
            // only the English card speaks.
            if (this.uCFlashCardSetting.radioButton_Eng.IsChecked == true)
            {
                this.card1 = true;
                this.card2 = false;
                this.card3 = false;
                this.card1Mute = false;
                this.card2Mute = true;
                this.card3Mute = true;
                this.card1Language = 0;
                this.card2Language = 0;
                this.card3Language = 0;
            }
            else if (this.uCFlashCardSetting.radioButton_Jpn.IsChecked == true)
            {
                this.card1 = true;
                this.card2 = false;
                this.card3 = false;
                this.card1Mute = false;
                this.card2Mute = true;
                this.card3Mute = true;
                this.card1Language = 1;
                this.card2Language = 0;
                this.card3Language = 0;
            }
            else if (this.uCFlashCardSetting.radioButton_EngJpn.IsChecked == true)
            {
                this.card1 = true;
                this.card2 = true;
                this.card3 = false;
                this.card1Mute = false;
                this.card2Mute = false;
                this.card3Mute = true;
                this.card1Language = 0;
                this.card2Language = 1;
                this.card3Language = 0;
            }
            else if (this.uCFlashCardSetting.radioButton_JpnEng.IsChecked == true)
            {
                this.card1 = true;
                this.card2 = true;
                this.card3 = false;
                this.card1Mute = true;
                this.card2Mute = false;
                this.card3Mute = true;
                this.card1Language = 1;
                this.card2Language = 0;
                this.card3Language = 0;
            }
            else
            {
                // Custom mode: each enabled card takes its mute state and language from its own
                // panel; a disabled card keeps its old mute and language values, which SetWordList
                // skips because its flag is false.
                if (this.uCFlashCardSetting.uCFlashCardCustom.checkBox_Card1.IsChecked == true)
                {
                    this.card1 = true;
                    // An unchecked mute box means muted, so a checked box means the card's audio
                    // plays.
                    if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType1.checkBox_CardMute.IsChecked == false)
                    {
                        this.card1Mute = true;
                    }
                    else
                    {
                        this.card1Mute = false;
                    }
                    // With no language radio checked the previous language value stays.
                    if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType1.radioButton_CardEnglish.IsChecked == true)
                    {
                        this.card1Language = 0;
                    }
                    else if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType1.radioButton_CardJapanese.IsChecked == true)
                    {
                        this.card1Language = 1;
                    }
                    else if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType1.radioButton_Card1EngJpn.IsChecked == true)
                    {
                        this.card1Language = 2;
                    }
                }
                else
                {
                    this.card1 = false;
                }
                if (this.uCFlashCardSetting.uCFlashCardCustom.checkBox_Card2.IsChecked == true)
                {
                    this.card2 = true;
                    if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType2.checkBox_CardMute.IsChecked == false)
                    {
                        this.card2Mute = true;
                    }
                    else
                    {
                        this.card2Mute = false;
                    }
                    if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType2.radioButton_CardEnglish.IsChecked == true)
                    {
                        this.card2Language = 0;
                    }
                    else if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType2.radioButton_CardJapanese.IsChecked == true)
                    {
                        this.card2Language = 1;
                    }
                    else if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType2.radioButton_Card1EngJpn.IsChecked == true)
                    {
                        this.card2Language = 2;
                    }
                }
                else
                {
                    this.card2 = false;
                }
                if (this.uCFlashCardSetting.uCFlashCardCustom.checkBox_Card3.IsChecked == true)
                {
                    this.card3 = true;
                    if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType3.checkBox_CardMute.IsChecked == false)
                    {
                        this.card3Mute = true;
                    }
                    else
                    {
                        this.card3Mute = false;
                    }
                    if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType3.radioButton_CardEnglish.IsChecked == true)
                    {
                        this.card3Language = 0;
                    }
                    else if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType3.radioButton_CardJapanese.IsChecked == true)
                    {
                        this.card3Language = 1;
                    }
                    else if (this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType3.radioButton_Card1EngJpn.IsChecked == true)
                    {
                        this.card3Language = 2;
                    }
                }
                else
                {
                    this.card3 = false;
                }
            }

            this.SetSettingStatusPronunciation();
        }

        /// <summary>
        /// マーク・カナ設定
        /// </summary>
        private void SetSettingStatusPronunciation()
        {
            // Copies the two checkboxes into markCheck and kanaCheck; a null IsChecked counts as
            // false.
            if (this.uCFlashCardSetting.CheckBox_Mark.IsChecked == true)
            {
                this.markCheck = true;
            }
            else
            {
                this.markCheck = false;
            }
            if (this.uCFlashCardSetting.CheckBox_Kana.IsChecked == true)
            {
                this.kanaCheck = true;
            }
            else
            {
                this.kanaCheck = false;
            }

        }

        /// <summary>
        /// フラッシュカードの枚数
        /// </summary>
        private void CountCard()
        {
            // Row count = words × enabled cards × repeats. Example: 20 words with cards 1 and 2 on
            // and repeat Two give 20 + 20 = 40, doubled to 80 rows.
            this.wordList_count = 0;
            if (this.card1 == true)
            {
                this.wordList_count = this.wordList.Count;
            }

            if (this.card2 == true)
            {
                this.wordList_count += this.wordList.Count;
            }

            if (this.card3 == true)
            {
                this.wordList_count += this.wordList.Count;
            }

            if (this.uCFlashCardSetting.RadioButton_Two.IsChecked == true)
            {
                this.wordList_count *= 2;
            }

            // Eight columns per row: 0 language code, 1 English text, 2 Japanese text, 3 mark, 4
            // kana, 5 text id, 6 mute flag as "True" or "False", 7 word position. The row count is
            // read back elsewhere as Length / 8, and with no card enabled the array has no rows.
            this.BaseWordList = new string[this.wordList_count, 8];
        }

        /// <summary> 
        /// 単語フラッシュカードのXmlのList作成
        /// </summary>
        private void SetXmlList()
        {
            // The mode attribute on textdata replaces the default "word"; any value other than
            // "phrase" keeps the normal element name.
            if (this.xmlData.SelectSingleNode("textdata/@mode") != null)
            {
                this.Mode = this.xmlData.SelectSingleNode("textdata/@mode").InnerText;
            }
            if (this.Mode == "phrase")
            {
                this.palyModeElementName = "phrase";
            }

            // wordList holds every text element directly under textdata; its Count drives the
            // order list, the row count and the denominator.
            this.wordList = this.xmlData.SelectNodes("textdata/text");
        }

        /// <summary> 
        /// 単語フラッシュカードのXmlのList作成
        /// </summary>
        private void SetWordList()
        {
            // Fills BaseWordList in the order word, then repeat, then card. With cards 1 and 2 on
            // and repeat Two, the first word in List_ran gives rows 0 to 3 as card 1, card 2, card
            // 1, card 2, all with column 7 "0", and the second word starts at row 4. CountCard
            // must size the array from the same settings first.
            int card_Cycle;
            if (this.uCFlashCardSetting.RadioButton_Two.IsChecked == true)
            {
                card_Cycle = 2;
            }
            else
            {
                card_Cycle = 1;
            }

            int[] card_Language = { this.card1Language, this.card2Language, this.card3Language};
            bool[] card_mute = { this.card1Mute, this.card2Mute, this.card3Mute};
            bool[] card_on = { this.card1, this.card2, this.card3 };
            int list_count = 0;
            int list_number = 0;

            for (int word_order = 0; word_order < this.wordList.Count; word_order++)
            {
                for (int cycle = 0; cycle < card_Cycle; cycle++)
                {
                    // One row for each enabled card, as CountCard counts them; a disabled card
                    // is skipped, so card 3 is shown even when card 2 is off.
                    for (int card_type = 0; card_type < card_on.Length; card_type++)
                    {
                        if (!card_on[card_type])
                        {
                            continue;
                        }
                        this.BaseWordList[list_count, 0] = card_Language[card_type].ToString();
                        // List_ran holds 1-based positions, hence the - 1 on every lookup; an
                        // absent eng child becomes an empty string.
                        if (this.wordList[int.Parse(List_ran[word_order].ToString()) - 1].SelectSingleNode("eng") != null)
                        {
                            this.BaseWordList[list_count, 1] = this.wordList[int.Parse(List_ran[word_order].ToString()) - 1].SelectSingleNode("eng").InnerXml;
                        }
                        else
                        {
                            this.BaseWordList[list_count, 1] = "";
                        }
                        // In word mode all jpn children are appended to the initially null cell
                        // with "\r" between them, so children A and B give "A\rB"; in phrase mode
                        // only the first jpn child is used.
                        if (this.wordList[int.Parse(List_ran[word_order].ToString()) - 1].SelectNodes("jpn").Count > 0)
                        {
                            if (Mode == "word")
                            {
                                int count = 0;

                                foreach (XmlNode node in this.wordList[int.Parse(List_ran[word_order].ToString()) - 1].SelectNodes("jpn"))
                                {
                                    if (count != 0)
                                    {
                                        this.BaseWordList[list_count, 2] += "\r";
                                    }
                                    this.BaseWordList[list_count, 2] += node.InnerXml;
                                    count++;
                                }
                            }
                            else
                            {
                                if (this.wordList[int.Parse(List_ran[word_order].ToString()) - 1].SelectSingleNode("jpn") != null)
                                {
                                    this.BaseWordList[list_count, 2] = this.wordList[int.Parse(List_ran[word_order].ToString()) - 1].SelectSingleNode("jpn").InnerXml;
                                }
                                else
                                {
                                    this.BaseWordList[list_count, 2] = "";
                                }
                            }
                        }
                        else
                        {
                            this.BaseWordList[list_count, 2] = "";
                        }
                        if (this.wordList[int.Parse(List_ran[word_order].ToString()) - 1].SelectSingleNode("pronunciation/mark") != null)
                        {
                            // CR LF pairs and tabs are removed from the pronunciation markup
                            // before it reaches the movie.
                            this.BaseWordList[list_count, 3] = this.wordList[int.Parse(List_ran[word_order].ToString()) - 1].SelectSingleNode("pronunciation/mark").InnerXml.Replace("\r\n", "").Replace("\t", "");
                        }
                        else
                        {
                            this.BaseWordList[list_count, 3] = "";
                        }
                        if (this.wordList[int.Parse(List_ran[word_order].ToString()) - 1].SelectSingleNode("pronunciation/kana") != null)
                        {
                            this.BaseWordList[list_count, 4] = this.wordList[int.Parse(List_ran[word_order].ToString()) - 1].SelectSingleNode("pronunciation/kana").InnerXml.Replace("\r\n", "").Replace("\t", "");
                        }
                        else
                        {
                            this.BaseWordList[list_count, 4] = "";
                        }
                        // Both branches read the id attribute without a check, so every text
                        // element needs one.
                        if (this.Mode == "word")
                        {
                            this.BaseWordList[list_count, 5] = this.wordList[int.Parse(List_ran[word_order].ToString()) - 1].Attributes.GetNamedItem("id").Value;
                        }
                        else
                        {
                            this.BaseWordList[list_count, 5] = this.wordList[int.Parse(List_ran[word_order].ToString()) - 1].Attributes.GetNamedItem("id").Value;
                        }
                        // bool.ToString gives "True" or "False", which MuteOnOff parses back.
                        this.BaseWordList[list_count, 6] = card_mute[card_type].ToString();
                        this.BaseWordList[list_count, 7] = list_number.ToString();
                        list_count++;
                    }
                }
                // Incremented once per word, after all of its rows, so every row of a word shares
                // the same position.
                list_number++;
            }
        }

        #region ランダム処理

        /// <summary>
        /// Rebuilds List_ran from scratch. Book order gives 1, 2, ... smax - 1; random order
        /// prepares UniqueRandom with the same bounds and draws smax - 1 values, which with smin 1,
        /// as every caller here passes, is each value from 1 to smax - 1 exactly once.
        /// </summary>
        private void RandomSet(int smin, int smax)
        {
            this.List_ran = new ArrayList();
            if (this.uCFlashCardSetting.RadioButton_Random.IsChecked == false)
            {
                for (int count = 1; count < smax; count++)
                {
                    this.List_ran.Add(count);
                }
            }
            else
            {
                this.UniqueRandom(smin, smax);
                int rand_num = 0;
                for (int count = 0; count < smax - 1; count++)
                {
                    rand_num = this.UniqueRandom();
                    this.List_ran.Add(rand_num);
                }
            }
        }

        /// <summary>
        /// 一様乱数を設定する（min からmax-1 の範囲）。
        /// </summary>
        private void UniqueRandom(int imin, int imax)
        {
            // Values run from imin to imax - 1, so rand_range is how many there are: 1 and 11 give
            // 10 values, 1 to 10.
            this.rand_max = imax;
            this.rand_min = imin;
            this.rand_range = imax - imin;
            this.check = new bool[this.rand_range];
            this.RandomReset();
        }
        /// <summary>
        /// 一様乱数を整数で返す。
        /// </summary>
        private int UniqueRandom()
        {
            // Once every value has been drawn it returns rand_min - 1, one below the range.
            if (this.remain == 0)
            {
                return this.rand_min - 1;
            }
            int p, r, n;
            // n picks which undrawn slot to take, counting from the slot after the last one drawn
            // and wrapping at rand_range.
            n = this.rand.Next(this.rand_min, this.rand_max);
            p = this.last_num + 1;
            r = this.rand_min;
            // r counts undrawn slots until the n-th; because the scan wraps and n is below
            // rand_max, it finds one whenever remain is above 0. With values 1 to 3, none drawn
            // and last_num 0, n = 2 starts at slot 1 (r = 1), moves to slot 2 (r = 2), stops there
            // and returns 3.
            while (r <= this.rand_max)
            {
                if (p >= this.rand_range)
                {
                    p = 0;
                }
                if (!this.check[p])
                {
                    if (r == n)
                    {
                        break;
                    }
                    r++;
                }
                p++;
            }
            // The chosen slot is marked and becomes the starting point of the next scan.
            this.check[p] = true;
            this.last_num = p;
            this.remain--;

            return p + this.rand_min;
        }

        //乱数をリセット
        private void RandomReset()
        {
            // Clears every slot and creates a new Random with the default constructor for a fresh
            // round of rand_range draws.
            for (int i = 0; i < this.rand_range; i++)
            {
                this.check[i] = false;
            }
            this.rand = new Random();
            this.last_num = 0;
            this.remain = this.rand_range;
        }
        #endregion

        #region イベント処理
        /// <summary>
        /// 
        /// 再開ボタンを押した時の処理
        /// 
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param> 
        private void buttonPlay_Click(object sender, RoutedEventArgs e)
        {
            // From stopped, Play starts a full run: the settings are read, the rows rebuilt and
            // the first card shown. In auto mode the run is reset first, and stopMedia rebuilds
            // the word order before SetWordList reads it.
            if (this.flg_stop_play_pause == 0)
            {
                this.buttonPlay.Visibility = Visibility.Collapsed;
                this.buttonPause.Visibility = Visibility.Visible;

                this.uCFlashControl.Visibility = Visibility.Visible;
                this.uCFlashCardSetting.Visibility = Visibility.Collapsed;

                this.SetSettingStatus();
                if (this.uCFlashCardSetting.RadioButton_Auto.IsChecked == true)
                {
                    this.DisplayWordReset();
                    this.stopMedia();
                }

                // Starting the 10 ms timer resumes the binding refresh that checks for the end of
                // each clip.
                this.dsTimer.Start();

                this.CountCard();
                this.SetWordList();

                // MuteOnOff reads the current row's mute column, so it must follow SetWordList.
                this.MuteOnOff();
                this.DisplayWordFlashCard();
                this.flg_stop_play_pause = 1;
                this.flg_media_pause = false;
            }
            else if (this.flg_stop_play_pause == 2)
            {
                // Resuming keeps the current rows and index; in manual mode the sound is unmuted
                // and the current card shown again.
                this.buttonPlay.Visibility = Visibility.Collapsed;
                this.buttonPause.Visibility = Visibility.Visible;

                this.dsTimer.Start();

                this.flg_stop_play_pause = 1;
                this.flg_media_pause = false;
                if (this.uCFlashCardSetting.RadioButton_Manual.IsChecked == true)
                {
                    this.flashCardMediaPlay.media.IsMuted = false;

                    this.DisplayWordFlashCard();
                    this.SetButtonEnabled();
                }
            }
            // Playback is requested whatever the state was, including when already playing.
            this.flashCardMediaPlay.IsPlay = this.flashCardMediaPlay.PlayMedia();

            this.numerator.Visibility = Visibility.Visible;
            this.slash.Visibility = Visibility.Visible;
            this.denominator.Visibility = Visibility.Visible;
            this.unit.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 
        /// 一時停止ボタンを押した時の処理
        /// 
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param> 
        private void buttonPause_Click(object sender, RoutedEventArgs e)
        {
            // Only a running session is paused: all four timers stop, so neither the end check nor
            // a pending display, silence or blank step fires while paused.
            if (this.flg_stop_play_pause == 1)
            {
                this.buttonPlay.Visibility = Visibility.Visible;
                this.buttonPause.Visibility = Visibility.Collapsed;

                this.dsTimer.Stop();
                this.blankTimer.Stop();
                this.displayTimer.Stop();
                this.silenceTimer.Stop();
                this.flg_stop_play_pause = 2;
                this.flg_media_pause = true;
            }

            // The media is paused even when the state was not 1.
            this.flashCardMediaPlay.IsPlay = this.flashCardMediaPlay.PauseMedia();

            // In manual mode the current card is shown again with its mute setting applied.
            if (this.uCFlashCardSetting.RadioButton_Manual.IsChecked == true)
            {
                this.MuteOnOff();
                this.DisplayWordFlashCard();
                this.SetButtonEnabled();
            }

            this.numerator.Visibility = Visibility.Visible;
            this.slash.Visibility = Visibility.Visible;
            this.denominator.Visibility = Visibility.Visible;
            this.unit.Visibility = Visibility.Visible;
       }

        /// <summary>
        /// 
        /// 停止ボタンを押した時の処理
        /// 
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param> 
        private void buttonStop_Click(object sender, RoutedEventArgs e)
        {
            // stopMedia also resets the word order and the player's text element before the panel
            // and the index are reset below.
            this.stopMedia();
            this.buttonPlay.Visibility = Visibility.Visible;
            this.buttonPause.Visibility = Visibility.Collapsed;
            this.buttonStart.Visibility = Visibility.Visible;
            this.gridControl.Visibility = Visibility.Collapsed;
            // Manual mode leaves only Next enabled, matching the state at the first card.
            if (this.uCFlashCardSetting.RadioButton_Manual.IsChecked == true)
            {
                this.buttonBack.IsEnabled = false;
                this.buttonNext.IsEnabled = true;
                this.buttonPlay.IsEnabled = false;
            }

            this.uCFlashControl.Visibility = Visibility.Collapsed;
            this.uCFlashCardSetting.Visibility = Visibility.Visible;

            this.DisplayWordReset();
            this.SetButtonEnabled();
            this.blankTimer.Stop();
            this.displayTimer.Stop();
            this.silenceTimer.Stop();

            this.numerator.Visibility = Visibility.Collapsed;
            this.slash.Visibility = Visibility.Collapsed;
            this.denominator.Visibility = Visibility.Collapsed;
            this.unit.Visibility = Visibility.Collapsed;

            this.flg_stop_play_pause = 0;
            this.flg_media_pause = false;
        }

        /// <summary>
        /// 
        /// 次へボタンを押した時の処理
        /// 
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param>
        private void buttonNext_Click(object sender, RoutedEventArgs e)
        {
            // From stopped, Next starts a manual run at row 0 and leaves the state at 2 so that
            // later presses step forward.
            if (this.flg_stop_play_pause == 0)
            {
                this.uCFlashControl.Visibility = Visibility.Visible;
                this.uCFlashCardSetting.Visibility = Visibility.Collapsed;
                this.DisplayWordReset();

                this.SetSettingStatus();

                this.CountCard();
                this.SetWordList();

                this.MuteOnOff();
                this.DisplayWordFlashCard();
                // The player follows the row's id in column 5, so the sound matches the card
                // shown.
                this.flashCardMediaPlay.nowPlayingID = this.BaseWordList[this.add_display_card, 5];
                this.flashCardMediaPlay.playTextView(this.flashCardMediaPlay.nowPlayingID);
                this.buttonPlay.IsEnabled = true;
                this.flg_stop_play_pause = 2;

                this.SetButtonEnabled();
            }
            else if (this.flg_stop_play_pause == 2)
            {
                // Length / 8 is the row count; the index stops at the last row, so with 40 rows a
                // press at index 39 shows row 39 again.
                if (this.add_display_card + 1 < (this.BaseWordList.Length / 8))
                {
                    this.add_display_card++;
                }
                this.DisplayWordFlashCard();
                this.flashCardMediaPlay.nowPlayingID = this.BaseWordList[this.add_display_card, 5];
                this.flashCardMediaPlay.playTextView(this.flashCardMediaPlay.nowPlayingID);
                this.flg_media_pause = false;

                this.SetButtonEnabled();
            }
            else if (this.flg_stop_play_pause == 1)
            {
                // While playing, Next pauses first and then steps, leaving the session in state 2.
                this.flashCardMediaPlay.IsPlay = this.flashCardMediaPlay.PauseMedia();
                this.flg_stop_play_pause = 2;
                this.buttonPlay.Visibility = Visibility.Visible;
                this.buttonPause.Visibility = Visibility.Collapsed;
                if (this.add_display_card + 1 < (this.BaseWordList.Length / 8))
                {
                    this.add_display_card++;
                }
                this.DisplayWordFlashCard();
                this.flashCardMediaPlay.nowPlayingID = this.BaseWordList[this.add_display_card, 5];
                this.flashCardMediaPlay.playTextView(this.flashCardMediaPlay.nowPlayingID);

                this.SetButtonEnabled();
            }
            this.numerator.Visibility = Visibility.Visible;
            this.slash.Visibility = Visibility.Visible;
            this.denominator.Visibility = Visibility.Visible;
            this.unit.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 
        /// 戻るボタンを押した時の処理
        /// 
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param>
        private void buttonBack_Click(object sender, RoutedEventArgs e)
        {
            // Back steps only in state 2 when not just paused; right after Pause it re-shows the
            // current card and clears flg_media_pause, so the next press steps back.
            if (this.flg_stop_play_pause == 2)
            {

                if (-1 < this.add_display_card && this.flg_media_pause == false)
                {
                    this.add_display_card--;
                }
                this.DisplayWordFlashCard();
                this.flashCardMediaPlay.nowPlayingID = this.BaseWordList[this.add_display_card, 5];
                this.flashCardMediaPlay.playTextView(this.flashCardMediaPlay.nowPlayingID);
                this.flg_media_pause = false;

                this.SetButtonEnabled();
            }
            else if (this.flg_stop_play_pause == 1)
            {
                // While playing, Back pauses and re-shows the current card without moving.
                this.flashCardMediaPlay.IsPlay = this.flashCardMediaPlay.PauseMedia();
                this.flg_stop_play_pause = 2;
                this.buttonPlay.Visibility = Visibility.Visible;
                this.buttonPause.Visibility = Visibility.Collapsed;
                this.DisplayWordFlashCard();
                this.flashCardMediaPlay.nowPlayingID = this.BaseWordList[this.add_display_card, 5];
                this.flashCardMediaPlay.playTextView(this.flashCardMediaPlay.nowPlayingID);
                this.SetButtonEnabled();
            }
        }

        /// <summary>
        /// 
        /// カード読み上げスタートボタンを押した時の処理
        /// 
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param>
        private void buttonStart_Click(object sender, RoutedEventArgs e)
        {
            // The start button swaps itself for the control grid and begins a run in the chosen
            // mode. Auto mode takes the same steps as Play from the stopped state and starts
            // playback; manual mode takes the same steps as Next from the stopped state and waits
            // in state 2.
            this.gridControl.Visibility = Visibility.Visible;
            this.buttonStart.Visibility = Visibility.Collapsed;
            if (this.uCFlashCardSetting.RadioButton_Auto.IsChecked == true)
            {
                this.buttonPlay.Visibility = Visibility.Collapsed;
                this.buttonPause.Visibility = Visibility.Visible;

                this.uCFlashControl.Visibility = Visibility.Visible;
                this.uCFlashCardSetting.Visibility = Visibility.Collapsed;

                this.SetSettingStatus();
                if (this.uCFlashCardSetting.RadioButton_Auto.IsChecked == true)
                {
                    this.DisplayWordReset();
                    this.stopMedia();
                }

                this.dsTimer.Start();

                this.CountCard();
                this.SetWordList();

                this.MuteOnOff();
                this.DisplayWordFlashCard();
                this.flg_stop_play_pause = 1;
                this.flg_media_pause = false;

                this.flashCardMediaPlay.IsPlay = this.flashCardMediaPlay.PlayMedia();
                this.numerator.Visibility = Visibility.Visible;
                this.slash.Visibility = Visibility.Visible;
                this.denominator.Visibility = Visibility.Visible;
                this.unit.Visibility = Visibility.Visible;
            }
            else
            {
                this.uCFlashControl.Visibility = Visibility.Visible;
                this.uCFlashCardSetting.Visibility = Visibility.Collapsed;
                this.DisplayWordReset();

                this.SetSettingStatus();

                this.CountCard();
                this.SetWordList();

                this.MuteOnOff();
                this.DisplayWordFlashCard();
                this.flashCardMediaPlay.nowPlayingID = this.BaseWordList[this.add_display_card, 5];
                this.flashCardMediaPlay.playTextView(this.flashCardMediaPlay.nowPlayingID);
                this.buttonPlay.IsEnabled = true;
                this.flg_stop_play_pause = 2;

                this.SetButtonEnabled();

                this.numerator.Visibility = Visibility.Visible;
                this.slash.Visibility = Visibility.Visible;
                this.denominator.Visibility = Visibility.Visible;
                this.unit.Visibility = Visibility.Visible;
            }

        }

        /// <summary>
        /// 
        /// 再生スピードボタンを押した時の処理
        /// 
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param>
        private void buttonSpeed_Click(object sender, RoutedEventArgs e)
        {
            // Each speed button's Tag holds a number: 0 resets the rate to 1, and any other value
            // is added to sliderSeek, whose value becomes the media speed ratio and divides the
            // timing values.
            Button button = sender as Button;

            if (button != null && button.Tag != null)
            {

                if (double.Parse(button.Tag.ToString()) == 0)
                {
                    this.sliderSeek.Value = 1;
                }
                else
                {
                    this.sliderSeek.Value += double.Parse(button.Tag.ToString());
                }
                // Up is disabled from 1.5 and Down at 0.5 or less; a Tag of 0.25 pressed at 1.25
                // would reach 1.5 and disable Up.
                if (1.5 <= this.sliderSeek.Value)
                {
                    this.buttonSpeedUp.IsEnabled = false;
                }
                else
                {
                    this.buttonSpeedUp.IsEnabled = true;
                }
                if (this.sliderSeek.Value <= 0.5)
                {
                    this.buttonSpeedDown.IsEnabled = false;
                }
                else
                {
                    this.buttonSpeedDown.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// 
        /// ミュートボタンを押した時の処理
        /// 
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param> 
        private void buttonMute_Click(object sender, RoutedEventArgs e)
        {
            // The player toggles its mute state and returns the visibility used for
            // imageDontEnter.
            this.imageDontEnter.Visibility = this.flashCardMediaPlay.MediaOnOff();
        }

        #region 設定画面処理

        /// <summary>
        /// ラジオボタン 自動 を選択した時の処理
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param>
        private void RadioButton_Auto_Click(object sender, RoutedEventArgs e)
        {
            // Before the movie has loaded only the radio state changes;
            // loadCompleteSetButtonEnabled sets the buttons later.
            if (this.flg_flash_load)
            {
                this.buttonPlay.IsEnabled = true;
                this.SetButtonEnabled();
            }
        }

        /// <summary>
        /// ラジオボタン 手動 を選択した時の処理
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param>
        private void RadioButton_Manual_Click(object sender, RoutedEventArgs e)
        {
            // Play and Back are disabled at once, even before load; this handler also runs on
            // Checked, including when the saved settings are loaded.
            this.buttonPlay.IsEnabled = false;
            this.buttonBack.IsEnabled = false;
            if (this.flg_flash_load)
            {
                this.SetButtonEnabled();
            }
        }

        /// <summary>
        /// ラジオボタン ブック順 を選択した時の処理
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param>
        private void RadioButton_Book_Click(object sender, RoutedEventArgs e)
        {
            // RandomSet reads the order radios itself, which is why the Book and Random handlers
            // make the same call; Click is raised after IsChecked has changed.
            this.RandomSet(1, this.wordList.Count + 1);
        }

        /// <summary>
        /// ラジオボタン ランダム を選択した時の処理
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param>
        private void RadioButton_Random_Click(object sender, RoutedEventArgs e)
        {
            this.RandomSet(1, this.wordList.Count + 1);
        }

        #endregion

        #region systemEvents
        private void systemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            // A visual style change stops any session as if Stop were pressed, then brings the
            // window back to the front.
            if (e.Category == UserPreferenceCategory.VisualStyle)
            {
                this.buttonStop_Click(null, null);
                this.Activate();
            }
        }
        #endregion

        #region mediaElementイベント 
        public void media_MediaOpened(object sender, RoutedEventArgs e)
        {
            // Acts only when no clock drives the media. When the player's MediaOpened delegate is
            // set and playback is not meant to run, Play followed by Pause leaves the media paused
            // before the delegate runs; the speed ratio is then taken from sliderSeek.
            if (this.flashCardMediaPlay.media == null || this.flashCardMediaPlay.media.Clock == null)
            {
                if (this.flashCardMediaPlay.MediaOpened != null)
                {
                    if (!this.flashCardMediaPlay.IsPlay)
                    {
                        this.flashCardMediaPlay.media.Play();
                        this.flashCardMediaPlay.media.Pause();
                    }
                    this.flashCardMediaPlay.MediaOpened(sender, e);
                }
                this.flashCardMediaPlay.media.SpeedRatio = this.sliderSeek.Value;
            }

        }
        #endregion
        
        #region 処理関数

        /// <summary>
        /// 
        /// カードの読み上げを停止
        /// 
        /// </summary>
        private void stopMedia()
        {
            // Stops playback, rebuilds List_ran for the current order setting and moves the player
            // back to its first text element; in random mode the player's id is then set to the
            // first entry of the new order.
            this.flashCardMediaPlay.StopMedia();
            this.RandomSet(1, this.wordList.Count + 1);
            this.flashCardMediaPlay.setFirstTextElementData();
            if (this.uCFlashCardSetting.RadioButton_Random.IsChecked == true)
            {
                this.flashCardMediaPlay.nowPlayingID = this.List_ran[0].ToString();
            }
            this.flashCardMediaPlay.playTextView(this.flashCardMediaPlay.nowPlayingID);
        }

        /// <summary>
        /// ボタンの状態を変更する
        /// </summary>
        private void SetButtonEnabled()
        {
            // The stopped state swaps the control grid back for the start button.
            if (this.flg_stop_play_pause == 0)
            {
                this.gridControl.Visibility = Visibility.Collapsed;
                this.buttonStart.Visibility = Visibility.Visible;
            }
            // Back and Next are visible only in manual mode. At row 0 Back is enabled only while
            // playing or after Pause, when it replays the current card; between the ends both are
            // enabled; at the last row, where index + 1 equals Length / 8, Next is disabled.
            if (this.uCFlashCardSetting.RadioButton_Manual.IsChecked == true)
            {
                this.buttonBack.Visibility = Visibility.Visible;
                this.buttonNext.Visibility = Visibility.Visible;
                if (this.add_display_card == 0)
                {
                    // && binds tighter than ||, so this means state 1, or state 2 with
                    // flg_media_pause set.
                    if (this.flg_stop_play_pause == 1 || this.flg_stop_play_pause == 2 && this.flg_media_pause == true)
                    {
                        this.buttonBack.IsEnabled = true;
                        this.buttonNext.IsEnabled = true;
                    }
                    else
                    {
                        this.buttonBack.IsEnabled = false;
                        this.buttonNext.IsEnabled = true;
                    }
                }
                else if (this.add_display_card + 1 < this.BaseWordList.Length / 8)
                {
                    this.buttonBack.IsEnabled = true;
                    this.buttonNext.IsEnabled = true;
                }
                else
                {
                    this.buttonBack.IsEnabled = true;
                    this.buttonNext.IsEnabled = false;
                }
            }
            else
            {
                this.buttonBack.Visibility = Visibility.Collapsed;
                this.buttonNext.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 音声をミュート切り替える
        /// </summary>
        private void MuteOnOff()
        {
            // The card's mute column applies only while the player's mute button is off; while it
            // is on, the media is muted for every card.
            bool check_mute = bool.Parse(this.BaseWordList[this.add_display_card, 6]);
            if (this.flashCardMediaPlay.buttonMuteStatus == false)
            {
                if (check_mute == true)
                {
                    this.flashCardMediaPlay.media.IsMuted = true;
                }
                else
                {
                    this.flashCardMediaPlay.media.IsMuted = false;
                }
            }
            else
            {
                this.flashCardMediaPlay.media.IsMuted = true;
            }
        }

        /// <summary>
        /// リピート回数の確認
        /// </summary>
        /// <param name="isEnd">終了チェックするならば真。規定値偽。</param>
        public void repeatCheck(bool isEnd = false)
        {
            // Decides what follows the end of a card, and acts only when a media file was set and
            // no clock drives the media. isEnd in auto mode returns to the settings panel with
            // everything reset; in manual mode both branches pause and wait in state 2; a
            // non-final card in auto mode invokes GoNext for the next row.
            if (!string.IsNullOrEmpty(this.PlayMediaFile) && this.flashCardMediaPlay.media.Clock == null)
            {
                if (isEnd)
                {
                    if (this.uCFlashCardSetting.RadioButton_Auto.IsChecked == true)
                    {
                        this.buttonPlay.Visibility = Visibility.Visible;
                        this.buttonPause.Visibility = Visibility.Collapsed;
                        this.buttonStart.Visibility = Visibility.Visible;
                        this.gridControl.Visibility = Visibility.Collapsed;
                        this.uCFlashControl.Visibility = Visibility.Collapsed;
                        this.uCFlashCardSetting.Visibility = Visibility.Visible;

                        this.SetButtonEnabled();
                        this.DisplayWordReset();
                        this.stopMedia();
                        this.blankTimer.Stop();
                        this.displayTimer.Stop();
                        this.silenceTimer.Stop();
                        this.flg_stop_play_pause = 0;
                        // The position is rewound last, after stopMedia, so the next run starts
                        // from the beginning of the media.
                        this.flashCardMediaPlay.media.Position = TimeSpan.Zero;
                    }
                    else
                    {
                        this.flashCardMediaPlay.IsPlay = this.flashCardMediaPlay.PauseMedia();
                        this.flg_stop_play_pause = 2;
                        this.buttonPlay.Visibility = Visibility.Visible;
                        this.buttonPause.Visibility = Visibility.Collapsed;
                        this.flashCardMediaPlay.playTextView(this.flashCardMediaPlay.nowPlayingID);
                    }
                }
                else
                {
                    if (this.uCFlashCardSetting.RadioButton_Auto.IsChecked == true)
                    {
                        // GoNext is invoked without a null check, so it needs a handler;
                        // fontsLoadComplete attaches goNext.
                        GoNext(null, System.EventArgs.Empty);
                    }
                    else
                    {
                        this.flashCardMediaPlay.IsPlay = this.flashCardMediaPlay.PauseMedia();
                        this.flg_stop_play_pause = 2;
                        this.buttonPlay.Visibility = Visibility.Visible;
                        this.buttonPause.Visibility = Visibility.Collapsed;
                        this.flashCardMediaPlay.playTextView(this.flashCardMediaPlay.nowPlayingID);
                    }
                }
            }
        }

        /// <summary>
        /// メディア再生終了時
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ</param>
        public void goNext(object sender, System.EventArgs e)
        {
            try
            {
                // add_display_card already points past the card on screen, because
                // DisplayWordFlashCard advanced it, so column 5 here is the id of the next card.
                this.flashCardMediaPlay.nowPlayingID = this.BaseWordList[this.add_display_card, 5];
                this.flashCardMediaPlay.playTextView(this.flashCardMediaPlay.nowPlayingID);
                string path = "//text[@id='" + this.BaseWordList[this.add_display_card, 5] + "']";
                XmlElement wordElement = this.xmlData.SelectSingleNode(path) as System.Xml.XmlElement;
                // A found element in auto mode is played and then shown, which advances the index
                // again; if no text element carries the id, the run ends and the window returns to
                // the settings panel as at the end of a list.
                if (wordElement != null)
                {
                    if (this.uCFlashCardSetting.RadioButton_Auto.IsChecked == true)
                    {
                        this.flashCardMediaPlay.playTextView(wordElement, true, false);
                        this.MuteOnOff();
                        this.flashCardMediaPlay.IsPlay = this.flashCardMediaPlay.PlayMedia();
                        this.DisplayWordFlashCard();
                    }
                }
                else
                {
                    this.buttonPlay.Visibility = Visibility.Visible;
                    this.buttonPause.Visibility = Visibility.Collapsed;
                    this.buttonStart.Visibility = Visibility.Visible;
                    this.gridControl.Visibility = Visibility.Collapsed;
                    this.uCFlashControl.Visibility = Visibility.Collapsed;
                    this.uCFlashCardSetting.Visibility = Visibility.Visible;

                    this.SetButtonEnabled();
                    this.DisplayWordReset();
                    this.stopMedia();
                    this.blankTimer.Stop();
                    this.displayTimer.Stop();
                    this.silenceTimer.Stop();
                    this.flg_stop_play_pause = 0;
                    this.flashCardMediaPlay.media.Position = TimeSpan.Zero;
                }
            }
            catch
            {
                // インデクサ指定位置が、無い場合
            }
        }
        #endregion

        #region プロパティ処理

        /// <summary>
        /// INotifyPropertyChangedメンバ（PropertyChangedが作成）
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// dsTimer（Time.Tick時に発生）
        /// </summary>
        /// <param name="sender">イベントソース。</param>
        /// <param name="e">イベントデータ。</param>
        public void dstimer_Tick(object sender, System.EventArgs e)
        {
            OnPropertyChanged();
        }

        /// <summary>
        /// OnPropertyChangedメソッド（PropertyChangedを呼び出し、プロパティ変更を通知させる）
        /// </summary>
        public void OnPropertyChanged()
        {
            // Nothing is raised until a binding has subscribed, which happens in
            // fontsLoadComplete.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs("PropSliderValue"));
                this.PropertyChanged(this, new PropertyChangedEventArgs("PropTimeText"));
            }
        }
        
        /// <summary>
        /// 
        /// シークバーに連動するプロパティ
        /// 
        /// Sliderのバインド変数、現在の再生時間をシークバーに反映
        /// 
        /// </summary>
        public double PropSliderValue
        {
            get
            {
                TimeSpan ts;
                // The position in milliseconds is reported only when no clock drives the media and
                // its length is known; otherwise 0.
                if(this.flashCardMediaPlay.media.Clock == null)
                {
                    if(this.flashCardMediaPlay.media.NaturalDuration != Duration.Automatic)
                    {

                        ts = this.flashCardMediaPlay.media.Position;

                        if (ts != null)
                        {
                            return TimeSpan.FromMilliseconds(ts.TotalMilliseconds).TotalMilliseconds;
                        }
                        else
                        {
                            return TimeSpan.Zero.TotalMilliseconds;
                        }

                    }
                    else
                    {
                        return TimeSpan.Zero.TotalMilliseconds;
                    }
                }
                else
                {
                    return TimeSpan.Zero.TotalMilliseconds; 
                }
            }
            set
            {
                // Slider writes move the media only under the same conditions, then notify so that
                // the time text is evaluated again.
                if (this.flashCardMediaPlay.media.Clock == null)
                {
                    if (this.flashCardMediaPlay.media.NaturalDuration != Duration.Automatic)
                    {
                        this.flashCardMediaPlay.media.Position = TimeSpan.FromMilliseconds(value);
                        this.OnPropertyChanged();
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// TimeTextに連動するプロパティ
        /// 
        /// 再生経過時間を確認し、終了時の処理を行う
        /// 
        /// </summary>
        public string PropTimeText
        {
            get
            {
                TimeSpan ts;

                ts = this.flashCardMediaPlay.media.Position;
                double tms, pms;
                // Positions are divided by the speed ratio so they compare as elapsed
                // milliseconds: at position 3000 ms and speed 1.5, tms is 2000.
                tms = ts.TotalMilliseconds / this.sliderSeek.Value;
                if (this.flashCardMediaPlay.media.Clock == null)
                {
                    if (this.flashCardMediaPlay.media.NaturalDuration != Duration.Automatic)
                    {
                        if (this.flashCardMediaPlay.IsPlay)
                        {
                            // A volume of zero is set back to 0.5 once the scaled position is
                            // within 50 ms of startTime or past it; with startTime 1000 at speed
                            // 1, position 951 ms is enough.
                            if (this.flashCardMediaPlay.media.Volume == VolumeLemel.Zero && (this.flashCardMediaPlay.startTime / this.sliderSeek.Value) - tms < 50)
                            {
                                this.flashCardMediaPlay.media.Volume = VolumeLemel.Default;
                            }

                            // The clip counts as over when the position passes the media length
                            // less 30 ms or reaches endTime; both sides are divided by the same
                            // speed ratio.
                            pms = (this.flashCardMediaPlay.media.NaturalDuration.TimeSpan.TotalMilliseconds - 30) / this.sliderSeek.Value;
                            if (pms < tms || tms >= this.flashCardMediaPlay.endTime / this.sliderSeek.Value)
                            {
                                // リピート処理
                                if (this.uCFlashCardSetting.RadioButton_Auto.IsChecked == true)
                                {
                                    // Auto mode pauses and hands over to SilenceTime, which chains
                                    // the gap, the blank and the next card.
                                    this.flashCardMediaPlay.PauseMedia();
                                    SilenceTime();
                                }
                                else
                                {
                                    // In manual mode a row inside the list rewinds the media to 0
                                    // and pauses; an index at or past the row count ends the list.
                                    if (this.add_display_card < this.BaseWordList.Length / 8)
                                    {
                                        this.flashCardMediaPlay.media.Position = TimeSpan.Zero;
                                        this.repeatCheck(false);
                                    }
                                    else
                                    {
                                        this.repeatCheck(true);
                                    }
                                    this.SetButtonEnabled();
                                }
                            }
                        }
                    }
                }
                // The returned text is always "true"; the getter is read for its checks, not for
                // its value.
                return "true";
            }
        }

        /// <summary>
        /// DisplayBlank
        /// </summary>
        DispatcherTimer blankTimer = new DispatcherTimer();
        /// <summary>
        /// Clears the card and waits 200 ms before deciding on the next card; a new timer replaces
        /// the field each time, so stop calls elsewhere reach only the latest one.
        /// </summary>
        private void blankDisplay()
        {
            this.uCFlashControl.CallFunction("ResetWord");
            this.blankTimer = new DispatcherTimer();
            this.blankTimer.Interval = TimeSpan.FromMilliseconds(200);
            this.blankTimer.Tick += new EventHandler(this.blank_Tick);
            this.blankTimer.Start();
        }
        private void blank_Tick(object sender, System.EventArgs e)
        {
            // The 10 ms refresh is restarted, and the one-shot blank timer stops itself.
            this.dsTimer.Start();
            this.blankTimer.Stop();
            //リピート処理
            if (this.add_display_card >= this.BaseWordList.Length / 8)
            {
                // An index at or past the row count means the last card has been shown, so the run
                // ends; otherwise the next card follows.
                this.repeatCheck(true);
            }
            else
            {
                this.repeatCheck(false);
            }
        }

        /// <summary>
        /// DisplayTime
        /// </summary>
        private void DisplayTimeSet()
        {
            // TimeSpanDone is the clip length endTime - startTime divided by the speed. Display
            // choice 0 keeps the card for 10 % of it, 1 for half, 2 for all of it, and any other
            // index for the clip plus the silence gap: a 2000 ms clip at speed 1 gives 200, 1000,
            // 2000 or 2000 plus the gap.
            double TimeSpanDone = (this.flashCardMediaPlay.endTime - this.flashCardMediaPlay.startTime) / this.sliderSeek.Value;

            if (this.uCFlashCardSetting.ComboBox_DisplayTime.SelectedIndex == 0)
            {
                this.DisplayTimeSpan = TimeSpanDone * 0.1;
            }
            else if (this.uCFlashCardSetting.ComboBox_DisplayTime.SelectedIndex == 1)
            {
                this.DisplayTimeSpan = TimeSpanDone * 0.5;
            }
            else if (this.uCFlashCardSetting.ComboBox_DisplayTime.SelectedIndex == 2)
            {
                this.DisplayTimeSpan = TimeSpanDone;
            }
            else
            {
                this.SilenceTimeSet();
                this.DisplayTimeSpan = TimeSpanDone + this.SilenceTimeSpan;
            }
        }
        private void DisplayTime()
        {
            this.DisplayTimeSet();

            // A fresh one-shot timer is created for every card shown in auto mode.
            this.displayTimer = new DispatcherTimer();
            this.displayTimer.Interval = TimeSpan.FromMilliseconds(this.DisplayTimeSpan);
            this.displayTimer.Tick += new EventHandler(this.display_Tick);
            this.displayTimer.Start();
        }

        private void display_Tick(object sender, System.EventArgs e)
        {
            // Only the two shorter choices clear the card when their time is up; the longer ones
            // leave it for SilenceTime or blankDisplay to clear.
            if (this.uCFlashCardSetting.ComboBox_DisplayTime.SelectedIndex == 0 || this.uCFlashCardSetting.ComboBox_DisplayTime.SelectedIndex == 1)
            {
                this.uCFlashControl.CallFunction("ResetWord");
            }
            this.displayTimer.Stop();
        }

        /// <summary>
        /// SilenceTime
        /// </summary>
        private void SilenceTimeSet()
        {
            // The gap is half, all or one and a half times the scaled clip length for indexes 0 to
            // 2 and 0 otherwise: a 2000 ms clip gives 1000, 2000 or 3000 ms.
            double TimeSpanDone = (this.flashCardMediaPlay.endTime - this.flashCardMediaPlay.startTime) / this.sliderSeek.Value;

            if (this.uCFlashCardSetting.ComboBox_SilenceTime.SelectedIndex == 0)
            {
                this.SilenceTimeSpan = TimeSpanDone * 0.5;
            }
            else if (this.uCFlashCardSetting.ComboBox_SilenceTime.SelectedIndex == 1)
            {
                this.SilenceTimeSpan = TimeSpanDone; ;
            }
            else if (this.uCFlashCardSetting.ComboBox_SilenceTime.SelectedIndex == 2)
            {
                this.SilenceTimeSpan = TimeSpanDone * 1.5;
            }
            else
            {
                this.SilenceTimeSpan = 0.0;
            }

        }
        private void SilenceTime()
        {
            // With display choice 2 or 3, silence choice 3 skips the gap and goes straight to the
            // blank; otherwise display choice 2 clears the card now while choice 3 keeps it
            // through the gap. Display choices 0 and 1 have already cleared it in display_Tick.
            if (this.uCFlashCardSetting.ComboBox_DisplayTime.SelectedIndex == 2 || this.uCFlashCardSetting.ComboBox_DisplayTime.SelectedIndex == 3)
            {
                if (this.uCFlashCardSetting.ComboBox_SilenceTime.SelectedIndex == 3)
                {
                    this.blankDisplay();
                    return;
                }
                else if (this.uCFlashCardSetting.ComboBox_DisplayTime.SelectedIndex != 3)
                {
                    this.uCFlashControl.CallFunction("ResetWord");
                }
            }
            this.SilenceTimeSet();
            // Each gap gets its own one-shot timer that ends in silence_Tick.
            this.silenceTimer = new DispatcherTimer();
            this.silenceTimer.Interval = TimeSpan.FromMilliseconds(this.SilenceTimeSpan);
            this.silenceTimer.Tick += new EventHandler(this.silence_Tick);
            this.silenceTimer.Start();
        }
        private void silence_Tick(object sender, System.EventArgs e)
        {
            // After the gap the refresh timer is restarted and the blank step runs, so the
            // sequence is card, gap, blank, next card.
            this.silenceTimer.Stop();
            this.dsTimer.Start();
            this.blankDisplay();
        }
        #endregion
        #endregion

        #region プロパティ
        /// <summary>
        /// Static, so it holds the latest constructed window whichever one is open.
        /// </summary>
        public static FlashCardWindow FlashCardWindowInstance
        {
            get { return _formInstance; }
            set { _formInstance = value; }
        }
        public string setPlayText
        {
            get { return this.setPlay.Text; }
            set { this.setPlay.Text = value; }
        }

        public string setChangeText
        {
            get { return this.setChange.Text; }
            set { this.setChange.Text = value; }
        }
        #endregion

        /// <summary>
        /// 設定読み込みメソッド
        /// </summary>
        private void SetVariableSettingData()
        {
            // Copies the saved settings into the controls; the handlers attached in Window_Loaded
            // react to the Checked events these assignments raise.
            this.uCFlashCardSetting.radioButton_Eng.IsChecked = (Boolean)flashCardSettingData.LanguageSettingEng;
            this.uCFlashCardSetting.radioButton_Jpn.IsChecked = (Boolean)flashCardSettingData.LanguageSettingJpn;
            this.uCFlashCardSetting.radioButton_EngJpn.IsChecked = (Boolean)flashCardSettingData.LanguageSettingEngJpn;
            this.uCFlashCardSetting.radioButton_JpnEng.IsChecked = (Boolean)flashCardSettingData.LanguageSettingJpnEng;
            this.uCFlashCardSetting.radioButton_Custom.IsChecked = (Boolean)flashCardSettingData.LanguageSettingCustom;

            this.uCFlashCardSetting.RadioButton_Book.IsChecked = (Boolean)flashCardSettingData.OrderSettingBook;
            this.uCFlashCardSetting.RadioButton_Random.IsChecked = (Boolean)flashCardSettingData.OrderSettingRandom;

            this.uCFlashCardSetting.RadioButton_Manual.IsChecked = (Boolean)flashCardSettingData.ChangeSettingManual;
            this.uCFlashCardSetting.RadioButton_Auto.IsChecked = (Boolean)flashCardSettingData.ChangeSettingAuto;

            // Combo indexes are restored as saved; the display and silence branches treat any
            // index other than 0 to 2 as their last choice.
            this.uCFlashCardSetting.ComboBox_DisplayTime.SelectedIndex = (int)flashCardSettingData.DisplayTimeSetting;
            this.uCFlashCardSetting.ComboBox_SilenceTime.SelectedIndex = (int)flashCardSettingData.SilenceTimeSetting;

            this.uCFlashCardSetting.CheckBox_Mark.IsChecked = (Boolean)flashCardSettingData.MarkSetting;
            this.uCFlashCardSetting.CheckBox_Kana.IsChecked = (Boolean)flashCardSettingData.KanaSetting;

            this.uCFlashCardSetting.RadioButton_One.IsChecked = (Boolean)flashCardSettingData.RepeatSettingOne;
            this.uCFlashCardSetting.RadioButton_Two.IsChecked = (Boolean)flashCardSettingData.RepeatSettingTwo;

            this.uCFlashCardSetting.uCFlashCardCustom.checkBox_Card1.IsChecked = (Boolean)flashCardSettingData.Card1Setting;
            this.uCFlashCardSetting.uCFlashCardCustom.checkBox_Card2.IsChecked = (Boolean)flashCardSettingData.Card2Setting;
            this.uCFlashCardSetting.uCFlashCardCustom.checkBox_Card3.IsChecked = (Boolean)flashCardSettingData.Card3Setting;

            this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType1.radioButton_CardEnglish.IsChecked = (Boolean)flashCardSettingData.Card1SettingEnglish;
            this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType2.radioButton_CardEnglish.IsChecked = (Boolean)flashCardSettingData.Card2SettingEnglish;
            this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType3.radioButton_CardEnglish.IsChecked = (Boolean)flashCardSettingData.Card3SettingEnglish;

            this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType1.radioButton_CardJapanese.IsChecked = (Boolean)flashCardSettingData.Card1SettingJapanese;
            this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType2.radioButton_CardJapanese.IsChecked = (Boolean)flashCardSettingData.Card2SettingJapanese;
            this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType3.radioButton_CardJapanese.IsChecked = (Boolean)flashCardSettingData.Card3SettingJapanese;

            this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType1.radioButton_Card1EngJpn.IsChecked = (Boolean)flashCardSettingData.Card1SettingEngJpn;
            this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType2.radioButton_Card1EngJpn.IsChecked = (Boolean)flashCardSettingData.Card2SettingEngJpn;
            this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType3.radioButton_Card1EngJpn.IsChecked = (Boolean)flashCardSettingData.Card3SettingEngJpn;

            this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType1.checkBox_CardMute.IsChecked = (Boolean)flashCardSettingData.Card1SettingMute;
            this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType2.checkBox_CardMute.IsChecked = (Boolean)flashCardSettingData.Card2SettingMute;
            this.uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType3.checkBox_CardMute.IsChecked = (Boolean)flashCardSettingData.Card3SettingMute;

        }

        /// <summary>
        /// 設定保存
        /// </summary>
        private void SetSettingData()
        {
            // Casting IsChecked to bool needs every control to be checked or unchecked, not in the
            // null state.
            this.flashCardSettingData.LanguageSettingEng = (bool)uCFlashCardSetting.radioButton_Eng.IsChecked;
            this.flashCardSettingData.LanguageSettingJpn = (bool)uCFlashCardSetting.radioButton_Jpn.IsChecked;
            this.flashCardSettingData.LanguageSettingEngJpn = (bool)uCFlashCardSetting.radioButton_EngJpn.IsChecked;
            this.flashCardSettingData.LanguageSettingJpnEng = (bool)uCFlashCardSetting.radioButton_JpnEng.IsChecked;
            this.flashCardSettingData.LanguageSettingCustom = (bool)uCFlashCardSetting.radioButton_Custom.IsChecked;

            this.flashCardSettingData.ChangeSettingManual = (bool)uCFlashCardSetting.RadioButton_Manual.IsChecked;
            this.flashCardSettingData.ChangeSettingAuto = (bool)uCFlashCardSetting.RadioButton_Auto.IsChecked;

            this.flashCardSettingData.DisplayTimeSetting = (int)uCFlashCardSetting.ComboBox_DisplayTime.SelectedIndex;
            this.flashCardSettingData.SilenceTimeSetting = (int)uCFlashCardSetting.ComboBox_SilenceTime.SelectedIndex;

            // Order, mark, kana and repeat are stored only from word data, so the values phrase
            // mode forces on load do not replace the saved word preferences.
            if (this.Mode == "word")
            {
                this.flashCardSettingData.OrderSettingBook = (bool)uCFlashCardSetting.RadioButton_Book.IsChecked;
                this.flashCardSettingData.OrderSettingRandom = (bool)uCFlashCardSetting.RadioButton_Random.IsChecked;
                this.flashCardSettingData.MarkSetting = (bool)uCFlashCardSetting.CheckBox_Mark.IsChecked;
                this.flashCardSettingData.KanaSetting = (bool)uCFlashCardSetting.CheckBox_Kana.IsChecked;
                this.flashCardSettingData.RepeatSettingOne = (bool)uCFlashCardSetting.RadioButton_One.IsChecked;
                this.flashCardSettingData.RepeatSettingTwo = (bool)uCFlashCardSetting.RadioButton_Two.IsChecked;
            }

            this.flashCardSettingData.Card1Setting = (bool)uCFlashCardSetting.uCFlashCardCustom.checkBox_Card1.IsChecked;
            this.flashCardSettingData.Card2Setting = (bool)uCFlashCardSetting.uCFlashCardCustom.checkBox_Card2.IsChecked;
            this.flashCardSettingData.Card3Setting = (bool)uCFlashCardSetting.uCFlashCardCustom.checkBox_Card3.IsChecked;

            this.flashCardSettingData.Card1SettingEnglish = (bool)uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType1.radioButton_CardEnglish.IsChecked;
            this.flashCardSettingData.Card2SettingEnglish = (bool)uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType2.radioButton_CardEnglish.IsChecked;
            this.flashCardSettingData.Card3SettingEnglish = (bool)uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType3.radioButton_CardEnglish.IsChecked;

            this.flashCardSettingData.Card1SettingJapanese = (bool)uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType1.radioButton_CardJapanese.IsChecked;
            this.flashCardSettingData.Card2SettingJapanese = (bool)uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType2.radioButton_CardJapanese.IsChecked;
            this.flashCardSettingData.Card3SettingJapanese = (bool)uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType3.radioButton_CardJapanese.IsChecked;

            this.flashCardSettingData.Card1SettingEngJpn = (bool)uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType1.radioButton_Card1EngJpn.IsChecked;
            this.flashCardSettingData.Card2SettingEngJpn = (bool)uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType2.radioButton_Card1EngJpn.IsChecked;
            this.flashCardSettingData.Card3SettingEngJpn = (bool)uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType3.radioButton_Card1EngJpn.IsChecked;

            this.flashCardSettingData.Card1SettingMute = (bool)uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType1.checkBox_CardMute.IsChecked;
            this.flashCardSettingData.Card2SettingMute = (bool)uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType2.checkBox_CardMute.IsChecked;
            this.flashCardSettingData.Card3SettingMute = (bool)uCFlashCardSetting.uCFlashCardCustom.ucFlashCardCustomCardType3.checkBox_CardMute.IsChecked;
        }

        /// <summary>
        /// Volume levels used by PropTimeText: 0 as the silent level it checks for, 0.5 as the
        /// level it restores.
        /// </summary>
        private struct VolumeLemel
        {
            public static double Zero = 0;
            public static double Default = 0.5;
        }
    }
}
