/*
 * Plays one lesson audio file in a WPF MediaElement and offers play, pause, stop, speed, segment
 * and repeat controls; the file is chosen among sibling files derived from a stem path by suffix,
 * each tried as .wma and then .mp3. InitializeControl binds the progress slider and time text to
 * PropSliderValue and PropTimeText, probes the files through prepareUserData, and loads the normal
 * file with playerInitialize, which also starts a 30 ms DispatcherTimer. Each tick raises
 * PropertyChanged, and re-reading PropTimeText is where segment ends, two-times playback and
 * repeats are detected and handed to repeatCheck. Seeks to a segment land 250 ms before its start
 * with the volume at zero; the tick walks the target back in 100 ms steps if the position
 * overshoots, and PropTimeText restores the volume near the start. Loading is asynchronous and
 * media_MediaOpened finishes each load, so most operations do nothing until NaturalDuration is
 * known and no media clock is attached.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Win32;
using Dorlania.CYTETEC.Presentation.Classes;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCMediaPlayer.xaml 的交互逻辑
    /// </summary>
    public partial class UCMediaPlayer : UserControl,INotifyPropertyChanged
    {
        /// <summary>
        /// Zero mutes output during seeks and during the silent Play/Stop done on every load;
        /// Default (half volume) is restored afterwards. The code compares media.Volume with Zero
        /// to tell whether a muted seek is still waiting to be unmuted.
        /// </summary>
        private struct VolumeLemel
        {
            public static double Zero = 0;
            public static double Default = 0.5;
        }
        /// <summary>
        /// Slow is the factor SetMute and seek_ValueChanged apply to the speed slider while muted,
        /// e.g. slider 1.2 gives a SpeedRatio of 0.96.
        /// </summary>
        private struct RoleSpeedType
        {
            public static double Normal = 0;
            public static double Slow = 0.8;
        }

        //成句演習の文のマージン値
        private const int marginTime = 250;
        /// <summary>
        /// Step in milliseconds by which dstimer_Tick moves a muted seek further back each time the
        /// position overshoots. marginTime above is the lead-in subtracted from a sentence start
        /// before seeking, e.g. a start of 5000 seeks to 4750.
        /// </summary>
        private const int backMarginTime = 100;

        /// <summary>
        /// Single timer with a 30 ms interval, created on the first playerInitialize and reused
        /// afterwards. Its ticks drive the overshoot correction and the PropertyChanged
        /// notifications that make PropTimeText check for segment ends.
        /// </summary>
        private DispatcherTimer dsTimer = null;

        /// <summary>
        /// Raised at the end of media_MediaOpened once the media reports a duration. It is a plain
        /// delegate field rather than an event, so callers assign or combine it directly.
        /// </summary>
        public EventHandler MediaOpened;
        /// <summary>
        /// True from the point PlayMedia starts playback until a pause, stop or reload. StopMedia,
        /// PropTimeText and media_MediaEnded branch on it.
        /// </summary>
        public bool IsPlay { get; private set; }
        public BookSettingData BookSettingData { get; private set; }
        /// <summary>
        /// Mirrors media.IsMuted. While it is set, speed slider changes keep the 0.8 factor.
        /// </summary>
        private bool isMute = false;

        /// <summary>
        /// Paths are derived from StemPlayMediaFile by prepareUserData and setPlayTypeFileName,
        /// each trying .wma first and then the same name with .mp3. A path can name a file that
        /// does not exist, and in that case its combo item is hidden.
        /// </summary>
        private string playMediaNormalFile;
        private string playMediaPhraseFile;
        private string playMediaSlowerFile;
        private string playMediaFasterFile;
        private string playMediaPauseFile;
        private string playMedia2ndFile;
        private string playMedia3rdFile;

        // リスニングトレーニング時に使用するファイル
        private string playMediaScriptFile;
        /// <summary>
        /// Listening-training variants with the suffixes _sc, _di, _qu and _an. They are probed in
        /// the default start-type branch of prepareUserData and chosen by setListeningType.
        /// </summary>
        private string playMediaDialogFile;
        private string playMediaQuestionFile;
        private string playMediaAnswerFile;

        /// <summary>
        /// Base audio path the control was given. ChangeMediaFile replaces it, and PlayMedia loads
        /// it when media.Source is empty.
        /// </summary>
        public string StemPlayMediaFile { get; private set; }
        
        /// <summary>
        /// Two-times playback flag. It is false on the first pass of a segment and set by
        /// repeatCheck when it rewinds for the second pass. It is cleared after the second pass
        /// ends or when GotoAndPlay sets a new segment.
        /// </summary>
        private bool isSecond = false;
        /// <summary>
        /// Position to restore after the media reopens. ChangeMediaFile captures it, and
        /// media_MediaOpened consumes it and resets it to zero when isReload is set.
        /// </summary>
        TimeSpan seekTimesSpan = TimeSpan.Zero;
        /// <summary>
        /// Total duration formatted as hh:mm:ss and scaled by speed. getTotalTime builds it, and
        /// PropTimeText appends it after a slash.
        /// </summary>
        private string totalTime;

        /// <summary>
        /// Segment bounds in media milliseconds, set by GotoAndPlay. A startTime of 0 makes repeats
        /// rewind to the beginning, and an endTime of 0 disables the end check, so playback runs to
        /// the end of the media.
        /// </summary>
        private double startTime = 0;
        private double endTime = 0;

        // テキスト表示画面用モードか
        private bool isTextViewMode;
        /// <summary>
        /// Raised by setPlayType and setPlayTypeForJapanese in place of loading the chosen file
        /// themselves; only without subscribers do they call playerInitialize. The chosen path is
        /// not passed with the event.
        /// </summary>
        public EventHandler PlayTypeChanged;

        /// <summary>
        /// Raised by repeatCheck when a segment finishes its last pass and no repeat or pending
        /// second pass applies. When no one subscribes, repeatCheck handles the end itself.
        /// </summary>
        public EventHandler GoNext;
        /// <summary>
        /// Raised in text view mode just before StopMedia, both from the stop button and from a
        /// visual-style change.
        /// </summary>
        public EventHandler PressStopButton;

        /// <summary>
        /// Raised with a null sender whenever a role check box is clicked.
        /// </summary>
        public EventHandler RoleChanged;

        /// <summary>
        /// Set when the next MediaOpened should seek to seekTimesSpan. isReloadPlay additionally
        /// makes that handler call PlayMedia afterwards, and the handler clears both flags.
        /// </summary>
        private bool isReload = false;
        private bool isReloadPlay = false;
        /// <summary>
        /// Overshoot correction state. -1 means idle; otherwise it holds the milliseconds
        /// dstimer_Tick has already subtracted from startSeekValue, starting at 0 right after a
        /// seek.
        /// </summary>
        private int nowSeekIncrement = -1;
        /// <summary>
        /// Target of the last seek in milliseconds, against which dstimer_Tick measures overshoot.
        /// </summary>
        private double startSeekValue;

        App appClass;
        Window ownerWindow;

        public UCMediaPlayer()
        {
            InitializeComponent();
            appClass = InitializePresentation.AppClass;
        }

        /// <summary>
        /// Stores the inputs, binds the progress slider and time text to this control's properties,
        /// and probes the media files. It returns false without loading anything when the normal
        /// file is missing, which includes the math/science and social start types, for which
        /// prepareUserData sets that path to null.
        /// </summary>
        public bool InitializeControl(BookSettingData bookSettingData, string stemPlayMediaFile, bool isTextViewMode = false)
        {
            this.StemPlayMediaFile = stemPlayMediaFile;
            this.BookSettingData = bookSettingData;
            this.isTextViewMode = isTextViewMode;

            // Slider.Value binds two-way by default. Dragging the progress slider therefore calls
            // the PropSliderValue setter and seeks, while the timer's notifications move the
            // thumb.
            var bdS = new Binding();
            bdS.Source = this;
            bdS.Path = new PropertyPath("PropSliderValue");

            var bdT = new Binding();
            bdT.Source = this;
            bdT.Path = new PropertyPath("PropTimeText");
            BindingOperations.SetBinding(this.sliderProgress, Slider.ValueProperty, bdS);
            BindingOperations.SetBinding(this.textBlockTime, TextBlock.TextProperty, bdT);
            
            // This must run before the existence check below, because it is what sets
            // playMediaNormalFile.
            prepareUserData();

            if (!File.Exists(this.playMediaNormalFile))
            {
                return false;
            }

            // The Closing cleanup and the static UserPreferenceChanged subscription are attached
            // only when the control already sits in a window. ownerWindow_Closing removes the
            // static handler again.
            ownerWindow = Window.GetWindow(this);
            if (ownerWindow != null)
            {
                ownerWindow.Closing += ownerWindow_Closing;
                SystemEvents.UserPreferenceChanged += systemEvents_UserPreferenceChanged;
            }

            this.playerInitialize(this.playMediaNormalFile, true);

            return true;
        }

        /// <summary>
        /// On a visual-style change, text view mode first raises PressStopButton, and then playback
        /// is stopped in every mode. Other preference categories are ignored.
        /// </summary>
        void systemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            if (e.Category == UserPreferenceCategory.VisualStyle)
            {
                // テキスト表示画面では、満点画面を表示してトレーニング終了する処理を行う。
                if (isTextViewMode && this.PressStopButton != null)
                {
                    this.PressStopButton(sender, e);
                }

                this.StopMedia();
            }
        }

        //再生日ボタンclick
        private void buttonPlay_Click(object sender, RoutedEventArgs e)
        {
            // This acts as a play/pause toggle, because PlayMedia without reset pauses when IsPlay
            // is set.
            this.PlayMedia();
        }
        
        //指定位置から再生
        public void GotoAndPlay(string startTime, string endTime, bool play = true, bool mute = false, bool seek = true)
        {
            // Times arrive as millisecond strings, and empty or unparsable values fall back to 0.
            // For example, "5000" and "" give a startTime of 5000 and an endTime of 0, which later
            // means play to the end.
            try
            {
                if (!String.IsNullOrEmpty(startTime))
                {
                    this.startTime = double.Parse(startTime);
                }
                else
                {
                    this.startTime = 0;
                }
            }
            catch
            {
                this.startTime = 0;
            }

            try
            {
                if (!String.IsNullOrEmpty(endTime))
                {
                    this.endTime = double.Parse(endTime);
                }
                else
                {
                    this.endTime = 0;
                }
            }
            catch
            {
                this.endTime = 0;
            }

            // A new segment always starts on the first pass of two-times playback.
            this.isSecond = false;

            if (!String.IsNullOrEmpty(this.StemPlayMediaFile))
            {
                if (play)
                {
                    // Positioning happens only when play and seek are both set and the media has
                    // opened in clock-less mode. It seeks muted to 250 ms before the start and
                    // arms dstimer_Tick's overshoot correction; for example, a startTime of 1200
                    // seeks to 950, and 100 clamps to 0. PropTimeText restores the volume near
                    // startTime.
                    if (seek && this.media.Clock == null && this.media.NaturalDuration != Duration.Automatic)
                    {
                        this.media.Volume = VolumeLemel.Zero;
                        double seekTime = (this.startTime - marginTime) < 0 ? 0 : (this.startTime - marginTime);

                        try
                        {
                            this.media.Position = TimeSpan.FromMilliseconds(seekTime);
                            this.startSeekValue = seekTime;
                            this.nowSeekIncrement = 0;
                        }
                        catch
                        {
                        }
                    }
                }

                // Refreshes the total time at the current speed, then applies the mute state,
                // which also resets SpeedRatio.
                this.getTotalTime(); //総再生時間取得

                SetMute(mute);
            }
        }

        /// <summary>
        /// Muting also slows playback: SpeedRatio becomes the slider value times 0.8, so 1.0 gives
        /// 0.8. Unmuting restores the plain slider value.
        /// </summary>
        public void SetMute(bool mute)
        {
            isMute = mute;
            this.media.IsMuted = isMute;

            if (isMute)
            {
                this.media.SpeedRatio = this.sliderSeek.Value * RoleSpeedType.Slow;
            }
            else
            {
                this.media.SpeedRatio = this.sliderSeek.Value;
            }
        }

        //再生停止ボタンclick
        private void buttonStop_Click(object sender, RoutedEventArgs e)
        {
            // テキスト表示画面では、満点画面を表示してトレーニング終了する処理を行う。
            if (isTextViewMode && this.PressStopButton != null)
            {
                this.PressStopButton(sender, e);
            }

            this.StopMedia();
        }
        //現在再生位置表示タイマー
        void dstimer_Tick(object sender, EventArgs e)
        {
            // Does nothing until the media has a source and a known duration. While a correction
            // is armed and the position has run more than 300 ms past startSeekValue plus the
            // current increment, the tick re-seeks instead of notifying.
            if (this.media != null && this.media.Source != null && this.media.NaturalDuration != Duration.Automatic)
            {
                if (this.media.NaturalDuration.HasTimeSpan)
                {
                    if (this.nowSeekIncrement != -1)
                    {
                        // Overshoot test. For example, with a startSeekValue of 4750 and an
                        // increment of 0, it triggers once Position exceeds 5050 ms.
                        if (this.media.Position.TotalMilliseconds - (this.startSeekValue + this.nowSeekIncrement) > 300)
                        {
                            // Only muted seeks are corrected. With audible volume, as after a
                            // slider drag or once the volume was restored, the correction is
                            // simply disarmed.
                            if (this.media.Volume == VolumeLemel.Zero)
                            {
                                double seekTime = 0;

                                // 戻す時間の分母数値間隔の設定(10)
                                if (this.nowSeekIncrement > 1000)
                                {
                                    seekTime = this.startSeekValue;
                                    this.startSeekValue = 0;
                                    this.nowSeekIncrement = -1;
                                }
                                else
                                {
                                    this.nowSeekIncrement += backMarginTime;
                                    if (this.startSeekValue - this.nowSeekIncrement < 0)
                                    {
                                        seekTime = this.startSeekValue;
                                        this.startSeekValue = 0;
                                        this.nowSeekIncrement = -1;
                                    }
                                    else
                                    {
                                        seekTime = this.startSeekValue - this.nowSeekIncrement;
                                    }
                                }

                                try
                                {
                                    this.media.Position = TimeSpan.FromMilliseconds(seekTime);
                                }
                                catch
                                {
                                }

                                // Returning here skips OnPropertyChanged, so PropTimeText's end
                                // checks do not run on a correction tick.
                                return;
                            }
                            else
                            {
                                this.startSeekValue = 0;
                                this.nowSeekIncrement = -1;
                                return;
                            }
                        }
                    }

                    // Otherwise each tick notifies the bindings, which re-read PropTimeText. That
                    // getter is where segment ends and repeats are detected.
                    this.OnPropertyChanged();
                }
            }
        }

        //再生速度ｽﾗｲﾀﾞｰが変更された
        private void seek_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Speed slider changes apply only in clock-less mode and keep the muted 0.8 factor.
            // The total time is recomputed because the displayed duration is scaled by speed.
            if (this.media.Clock == null)
            {
                if (isMute)
                {
                    this.media.SpeedRatio = this.sliderSeek.Value * RoleSpeedType.Slow;
                }
                else
                {
                    this.media.SpeedRatio = this.sliderSeek.Value;
                }

                this.getTotalTime();
            }
        }

        //再生パターン(通常,ゆっくり,早口,ポーズ)コンボボックス選択処理
        private void setPlayType()
        {
            // Non-Japanese start types map the selected play-type item to its variant file,
            // defaulting to the normal file. For the Japanese type, playMediaFile stays null and
            // nothing happens.
            string playMediaFile = null;

            if (InitializePresentation.StartType != ConstMembers.StartType.Japanese)
            {
                if (this.comboBoxItemPhraseReading.IsSelected)
                {
                    playMediaFile = this.playMediaPhraseFile;
                }
                else if (this.comboBoxItemPlaySlower.IsSelected)
                {
                    playMediaFile = this.playMediaSlowerFile;
                }
                else if (this.comboBoxItemPlayFaster.IsSelected)
                {
                    playMediaFile = this.playMediaFasterFile;
                }
                else if (this.comboBoxItemPauseReading.IsSelected)
                {
                    playMediaFile = this.playMediaPauseFile;
                }
                else
                {
                    playMediaFile = this.playMediaNormalFile;
                }
            }

            if (!String.IsNullOrEmpty(playMediaFile))
            {
                // With PlayTypeChanged subscribers, the event is raised and the file is not loaded
                // here. Without any, the variant is loaded through playerInitialize and the
                // buttons are reset.
                if (this.PlayTypeChanged != null)
                { 
                    this.PlayTypeChanged(null, EventArgs.Empty);
                }
                else
                {
                    this.playerInitialize(playMediaFile, true);
                }
            }
        }

        //再生パターン(1回目,2回目,3回目)コンボボックス選択処理
        private void setPlayTypeForJapanese()
        {
            // Same flow as setPlayType, for the Japanese readings: first, second or third,
            // defaulting to the normal file. Other start types leave playMediaFile null.
            string playMediaFile = null;

            switch (InitializePresentation.StartType)
            {
                case ConstMembers.StartType.Japanese:
                    if (this.comboBoxItem2ndReading.IsSelected)
                    {
                        playMediaFile = this.playMedia2ndFile;
                    }
                    else if (this.comboBoxItem3rdReading.IsSelected)
                    {
                        playMediaFile = this.playMedia3rdFile;
                    }
                    else
                    {
                        playMediaFile = this.playMediaNormalFile;
                    }

                    break;
            }

            if (!String.IsNullOrEmpty(playMediaFile))
            {
                if (this.PlayTypeChanged != null)
                {
                    this.PlayTypeChanged(null, EventArgs.Empty);
                }
                else
                {
                    this.playerInitialize(playMediaFile, true);
                }
            }
        }

        /// <summary>
        /// リスニングトレーニングで、選択状態を元に再生ファイル名を取得する
        /// </summary>
        /// <returns></returns>
        private string setListeningType()
        {
            // Any selection other than dialog, script or question, including no selection, yields
            // the answer file.
            string playFileName;

            if (this.comboBoxItemPlayDialog.IsSelected)
            {
                playFileName = this.playMediaDialogFile;
            }
            else if (this.comboBoxItemPlayScript.IsSelected)
            {
                playFileName = this.playMediaScriptFile;
            }
            else if (this.comboBoxItemPlayQuestion.IsSelected)
            {
                playFileName = this.playMediaQuestionFile;
            }
            else
            {
                playFileName = this.playMediaAnswerFile;
            }

            return playFileName;
        }

        // 再生速度設定ボタン
        int speed = 10;
        /// <summary>
        /// speed holds the rate in tenths, so the slider value is speed / 10. Each button's Tag is
        /// an integer step: 0 resets to 10 (1.0), and any other value is added, e.g. tag 1 from 10
        /// gives 11 and slider 1.1. Up is disabled above 14 (1.5) and down below 6 (0.5). A Tag
        /// that fails to parse leaves speed unchanged but still refreshes the buttons.
        /// </summary>
        private void buttonSpeed_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null && btn.Tag != null)
            {
                try
                {
                    int index = int.Parse(btn.Tag.ToString());
                    if (index == 0)
                    {
                        this.speed = 10;
                        this.sliderSeek.Value = 1;
                    }
                    else
                    {
                        this.speed += index;
                        this.sliderSeek.Value = this.speed / 10.0;
                    }
                }
                catch
                {
                }

                if (this.speed > 14)
                {
                    this.buttonSpeedUp.IsEnabled = false;
                }
                else
                {
                    this.buttonSpeedUp.IsEnabled = true;
                }

                if (this.speed < 6)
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
        /// Rebuilds file paths and combo visibility from StemPlayMediaFile according to
        /// InitializePresentation.StartType; a blank stem leaves everything untouched. Each
        /// candidate is tried as .wma and then as the same name with .mp3.
        /// </summary>
        private void prepareUserData()
        {
            if (!String.IsNullOrWhiteSpace(this.StemPlayMediaFile))
            {
                string folderName = Path.GetDirectoryName(this.StemPlayMediaFile);
                string fileName = Path.GetFileNameWithoutExtension(this.StemPlayMediaFile);

                switch (InitializePresentation.StartType)
                {
                    // Math/science and social types get no normal file, which makes
                    // InitializeControl return false.
                    case ConstMembers.StartType.MathAndScience:
                    case ConstMembers.StartType.Social:
                        this.playMediaNormalFile = null;
                        break;
                    case ConstMembers.StartType.Japanese:
                        // Tri-state counter for the three readings. It stays null while none is
                        // found, becomes false after the first one found, and is true from the
                        // second on, because each later hit stores whether something was found
                        // before. E.g. with only the base and _3rd files: null, then false, then
                        // true, so the selector is shown.
                        bool? playTypeEnabled = null;
                        this.comboBoxListeningType.Visibility = Visibility.Collapsed;
                        this.comboBoxPlayType.Visibility = Visibility.Collapsed;

                        this.playMediaNormalFile = Path.Combine(folderName, fileName + ".wma");

                        if (!File.Exists(this.playMediaNormalFile))
                        {
                            this.playMediaNormalFile = Path.ChangeExtension(this.playMediaNormalFile, ".mp3");
                        }

                        if (!File.Exists(this.playMediaNormalFile))
                        {
                            this.comboBoxItem1stReading.Visibility = Visibility.Collapsed;
                            this.comboBoxItem1stReading.IsEnabled = false;
                            this.comboBoxItem1stReading.IsSelected = false;
                        }
                        else
                        {
                            this.comboBoxItem1stReading.Visibility = Visibility.Visible;
                            this.comboBoxItem1stReading.IsEnabled = true;
                            playTypeEnabled = false;

                            // The first existing reading is selected. 2nd is selected only when
                            // 1st is not, and 3rd only when neither is.
                            this.comboBoxItem1stReading.IsSelected = true;
                        }

                        this.playMedia2ndFile = Path.Combine(folderName, fileName + "_2nd.wma");

                        if (!File.Exists(this.playMedia2ndFile))
                        {
                            this.playMedia2ndFile = Path.ChangeExtension(this.playMedia2ndFile, ".mp3");
                        }

                        if (!File.Exists(this.playMedia2ndFile))
                        {
                            this.comboBoxItem2ndReading.Visibility = Visibility.Collapsed;
                            this.comboBoxItem2ndReading.IsEnabled = false;
                            this.comboBoxItem2ndReading.IsSelected = false;
                        }
                        else
                        {
                            this.comboBoxItem2ndReading.Visibility = Visibility.Visible;
                            this.comboBoxItem2ndReading.IsEnabled = true;
                            playTypeEnabled = playTypeEnabled != null;
                            this.comboBoxItem2ndReading.IsSelected = (this.comboBoxItem1stReading.IsSelected ? false : true);
                        }

                        this.playMedia3rdFile = Path.Combine(folderName, fileName + "_3rd.wma");

                        if (!File.Exists(this.playMedia3rdFile))
                        {
                            this.playMedia3rdFile = Path.ChangeExtension(this.playMedia3rdFile, ".mp3");
                        }

                        if (!File.Exists(this.playMedia3rdFile))
                        {
                            this.comboBoxItem3rdReading.Visibility = Visibility.Collapsed;
                            this.comboBoxItem3rdReading.IsEnabled = false;
                            this.comboBoxItem3rdReading.IsSelected = false;
                        }
                        else
                        {
                            this.comboBoxItem3rdReading.Visibility = Visibility.Visible;
                            this.comboBoxItem3rdReading.IsEnabled = true;
                            playTypeEnabled = playTypeEnabled != null;
                            this.comboBoxItem3rdReading.IsSelected = (this.comboBoxItem1stReading.IsSelected || this.comboBoxItem2ndReading.IsSelected ? false : true);
                        }

                        // 複数なければ非表示
                        if (playTypeEnabled != true)
                        {
                            // With fewer than two readings, the selector and the sound-type group
                            // are hidden.
                            this.comboBoxPlayTypeForJapanese.Visibility = Visibility.Collapsed;
                            this.groupBoxSoundType.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            this.comboBoxPlayTypeForJapanese.Visibility = Visibility.Visible;
                            this.groupBoxSoundType.Visibility = Visibility.Visible;
                        }
                        break;
                    default:
                        this.comboBoxPlayTypeForJapanese.Visibility = Visibility.Collapsed;

                        // Same tri-state as playTypeEnabled: it becomes true once at least two of
                        // the four listening files exist.
                        bool? listeningEnabled = null;
                        
                        // リスニングトレーニング用ファイルの取得と表示設定
                        this.playMediaScriptFile = Path.Combine(folderName, fileName + "_sc.wma");

                        if (!File.Exists(this.playMediaScriptFile))
                        {
                            this.playMediaScriptFile = Path.ChangeExtension(this.playMediaScriptFile, ".mp3");
                        }

                        if (!File.Exists(this.playMediaScriptFile))
                        {
                            this.comboBoxItemPlayScript.Visibility = Visibility.Collapsed;
                            this.comboBoxItemPlayScript.IsEnabled = false;
                        }
                        else
                        {
                            this.comboBoxItemPlayScript.Visibility = Visibility.Visible;
                            this.comboBoxItemPlayScript.IsEnabled = true;
                            listeningEnabled = false;
                        }

                        this.playMediaDialogFile = Path.Combine(folderName, fileName + "_di.wma");

                        if (!File.Exists(this.playMediaDialogFile))
                        {
                            this.playMediaDialogFile = Path.ChangeExtension(this.playMediaDialogFile, ".mp3");
                        }

                        if (!File.Exists(this.playMediaDialogFile))
                        {
                            this.comboBoxItemPlayDialog.Visibility = Visibility.Collapsed;
                            this.comboBoxItemPlayDialog.IsEnabled = false;
                        }
                        else
                        {
                            this.comboBoxItemPlayDialog.Visibility = Visibility.Visible;
                            this.comboBoxItemPlayDialog.IsEnabled = true;
                            listeningEnabled = listeningEnabled != null;
                        }

                        this.playMediaQuestionFile = Path.Combine(folderName, fileName + "_qu.wma");

                        if (!File.Exists(this.playMediaQuestionFile))
                        {
                            this.playMediaQuestionFile = Path.ChangeExtension(this.playMediaQuestionFile, ".mp3");
                        }

                        if (!File.Exists(this.playMediaQuestionFile))
                        {
                            this.comboBoxItemPlayQuestion.Visibility = Visibility.Collapsed;
                            this.comboBoxItemPlayQuestion.IsEnabled = false;
                        }
                        else
                        {
                            this.comboBoxItemPlayQuestion.Visibility = Visibility.Visible;
                            this.comboBoxItemPlayQuestion.IsEnabled = true;
                            listeningEnabled = listeningEnabled != null;
                        }

                        this.playMediaAnswerFile = Path.Combine(folderName, fileName + "_an.wma");

                        if (!File.Exists(this.playMediaAnswerFile))
                        {
                            this.playMediaAnswerFile = Path.ChangeExtension(this.playMediaAnswerFile, ".mp3");
                        }

                        if (!File.Exists(this.playMediaAnswerFile))
                        {
                            this.comboBoxItemPlayAnswer.Visibility = Visibility.Collapsed;
                            this.comboBoxItemPlayAnswer.IsEnabled = false;
                        }
                        else
                        {
                            this.comboBoxItemPlayAnswer.Visibility = Visibility.Visible;
                            this.comboBoxItemPlayAnswer.IsEnabled = true;
                            listeningEnabled = listeningEnabled != null;
                        }

                        // リスニングファイルとそれ以外のファイルで再生回数が使い分けられてるため、どちらも選択されないこともある。
                        // なので、初期表示時の表示調整を行う。
                        if (this.comboBoxListeningType.SelectedIndex == -1)
                        {
                            // When nothing is selected yet, the first visible listening item is
                            // picked in the order script, dialog, question, with answer otherwise.
                            if (this.comboBoxItemPlayScript.Visibility == Visibility.Visible)
                            {
                                this.comboBoxItemPlayScript.IsSelected = true;
                            }
                            else if (this.comboBoxItemPlayDialog.Visibility == Visibility.Visible)
                            {
                                this.comboBoxItemPlayDialog.IsSelected = true;
                            }
                            else if (this.comboBoxItemPlayQuestion.Visibility == Visibility.Visible)
                            {
                                this.comboBoxItemPlayQuestion.IsSelected = true;
                            }
                            else
                            {
                                this.comboBoxItemPlayAnswer.IsSelected = true;
                            }
                        }

                        // リスニングファイルの場合にリスニングタイプの項目を追加し、通常再生回数の表示はしない。
                        if (listeningEnabled == true)
                        {
                            // With two or more listening files, the listening selector is shown.
                            // The variant paths then come from
                            // comboBoxListeningType_SelectionChanged, which derives them from the
                            // selected listening file.
                            this.comboBoxListeningType.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            // Listening以外の場合は、通常再生回数の設定を取得する。
                            if (listeningEnabled == null)
                            {
                                // With no listening file at all, the play-type variants are
                                // derived from the stem itself. With exactly one listening file
                                // (listeningEnabled false), this call is skipped here.
                                setPlayTypeFileName(this.StemPlayMediaFile);
                            }

                            this.comboBoxListeningType.Visibility = Visibility.Collapsed;

                            // もし、通常再生回数も何もない場合は、リスニングの再生回数設定も一常に作られないため、表示されたままになるのでここで隠す。
                            if (this.comboBoxPlayType.Visibility == Visibility.Collapsed)
                            {
                                // If no play-type variant was found either, the whole sound-type
                                // group is hidden.
                                this.groupBoxSoundType.Visibility = Visibility.Collapsed;
                            }
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// 通常再生回数の再生ファイル名を取得する
        /// </summary>
        /// <param name="baseFileName"></param>
        private void setPlayTypeFileName(String baseFileName)
        {
            // Derives the normal, phrase (_ph), slower (_sl), faster (_fa) and pause (_pa) paths
            // next to baseFileName, each as .wma and then .mp3. E.g. "dir/u1_sc.mp3" gives a
            // normal path of "dir/u1_sc.wma" or "dir/u1_sc.mp3", then "dir/u1_sc_ph.wma" and so
            // on. Only the four variants affect visibility.
            if (!String.IsNullOrWhiteSpace(baseFileName))
            {
                string folderName = Path.GetDirectoryName(baseFileName);
                string fileName = Path.GetFileNameWithoutExtension(baseFileName);

                this.playMediaNormalFile = Path.Combine(folderName, fileName + ".wma");
                this.playMediaPhraseFile = Path.Combine(folderName, fileName + "_ph.wma");
                this.playMediaSlowerFile = Path.Combine(folderName, fileName + "_sl.wma");
                this.playMediaFasterFile = Path.Combine(folderName, fileName + "_fa.wma");
                this.playMediaPauseFile = Path.Combine(folderName, fileName + "_pa.wma");

                // mp3ファイルもチェックする
                if (!File.Exists(this.playMediaNormalFile))
                {
                    this.playMediaNormalFile = Path.ChangeExtension(this.playMediaNormalFile, ".mp3");
                }

                // Becomes true when any variant exists; the play-type combo is shown only then.
                bool exists = false;

                if (!File.Exists(this.playMediaPhraseFile))
                {
                    this.playMediaPhraseFile = Path.ChangeExtension(this.playMediaPhraseFile, ".mp3");
                    // ない場合はコンボボックスを非表示
                    if (!File.Exists(this.playMediaPhraseFile))
                    {
                        this.comboBoxItemPhraseReading.Visibility = Visibility.Collapsed;
                        this.separatorForPhrase.Visibility = Visibility.Collapsed;
                        this.comboBoxItemPhraseReading.IsEnabled = false;
                    }
                    else
                    {
                        this.comboBoxItemPhraseReading.Visibility = Visibility.Visible;
                        this.separatorForPhrase.Visibility = Visibility.Visible;
                        this.comboBoxItemPhraseReading.IsEnabled = true;
                        exists = true;
                    }
                }
                else
                {
                    this.comboBoxItemPhraseReading.Visibility = Visibility.Visible;
                    this.separatorForPhrase.Visibility = Visibility.Visible;
                    this.comboBoxItemPhraseReading.IsEnabled = true;
                    exists = true;
                }

                if (!File.Exists(this.playMediaSlowerFile))
                {
                    this.playMediaSlowerFile = Path.ChangeExtension(this.playMediaSlowerFile, ".mp3");
                    if (!File.Exists(this.playMediaSlowerFile))
                    {
                        this.comboBoxItemPlaySlower.Visibility = Visibility.Collapsed;
                        this.comboBoxItemPlaySlower.IsEnabled = false;
                    }
                    else
                    {
                        this.comboBoxItemPlaySlower.Visibility = Visibility.Visible;
                        this.comboBoxItemPlaySlower.IsEnabled = true;
                        exists = true;
                    }
                }
                else
                {
                    this.comboBoxItemPlaySlower.Visibility = Visibility.Visible;
                    this.comboBoxItemPlaySlower.IsEnabled = true;
                    exists = true;
                }

                if (!File.Exists(this.playMediaFasterFile))
                {
                    this.playMediaFasterFile = Path.ChangeExtension(this.playMediaFasterFile, ".mp3");
                    if (!File.Exists(this.playMediaFasterFile))
                    {
                        this.comboBoxItemPlayFaster.Visibility = Visibility.Collapsed;
                        this.comboBoxItemPlayFaster.IsEnabled = false;
                    }
                    else
                    {
                        this.comboBoxItemPlayFaster.Visibility = Visibility.Visible;
                        this.comboBoxItemPlayFaster.IsEnabled = true;
                        exists = true;
                    }
                }
                else
                {
                    this.comboBoxItemPlayFaster.Visibility = Visibility.Visible;
                    this.comboBoxItemPlayFaster.IsEnabled = true;
                    exists = true;
                }
                if (!File.Exists(this.playMediaPauseFile))
                {
                    this.playMediaPauseFile = Path.ChangeExtension(this.playMediaPauseFile, ".mp3");
                    if (!File.Exists(this.playMediaPauseFile))
                    {
                        this.comboBoxItemPauseReading.Visibility = Visibility.Collapsed;
                        this.comboBoxItemPauseReading.IsEnabled = false;
                    }
                    else
                    {
                        this.comboBoxItemPauseReading.Visibility = Visibility.Visible;
                        this.comboBoxItemPauseReading.IsEnabled = true;
                        exists = true;
                    }
                }
                else
                {
                    this.comboBoxItemPauseReading.Visibility = Visibility.Visible;
                    this.comboBoxItemPauseReading.IsEnabled = true;
                    exists = true;
                }

                if (exists)
                {
                    this.comboBoxPlayType.Visibility = Visibility.Visible;
                }
                else
                {
                    this.comboBoxPlayType.Visibility = Visibility.Collapsed;
                }
            }
        }

        //プレイヤー初期化
        private void playerInitialize(string playMediaFile, bool buttonChange = true)
        {
            // Empty or missing paths are ignored without a message, leaving the current media
            // loaded.
            if (String.IsNullOrEmpty(playMediaFile))
            {
                return;
            }
            if (!File.Exists(playMediaFile))
            {
                return;
            }
            if (this.dsTimer != null && this.dsTimer.IsEnabled)
            {
                this.dsTimer.Stop();
            }

            // Setting Source and doing a muted Play/Stop makes the element start opening the new
            // file while it stays stopped and silent. Every load resets the speed to 1.0, with a
            // speed counter of 10.
            this.media.Source = new Uri(playMediaFile);
            this.sliderSeek.Value = 1d;
            this.speed = 10;
            this.media.Volume = VolumeLemel.Zero;
            this.media.Play();
            this.media.Stop();

            this.IsPlay = false;

            // 総再生時間取得
            getTotalTime();

            // ChangeMediaFile passes false so the play/pause and speed buttons keep their state.
            if (buttonChange)
            {
                this.buttonPlay.Visibility = Visibility.Visible;
                this.buttonPause.Visibility = Visibility.Collapsed;
                this.buttonSpeedUp.IsEnabled = true;
                this.buttonSpeedDown.IsEnabled = true;
            }

            // Until the media has opened, NaturalDuration is Automatic, and this rewind does
            // nothing, as does getTotalTime above. media_MediaOpened later refreshes the speed and
            // total time.
            if (this.media.Clock == null && this.media.NaturalDuration != Duration.Automatic)
            {
                try
                {
                    this.media.Position = TimeSpan.Zero;
                }
                catch
                {
                }
            }

            this.media.Volume = VolumeLemel.Default;

            this.media.SpeedRatio = this.sliderSeek.Value;
            this.media.UpdateLayout();

            //再生時間取得タイマー開始(初期化時１度だけ)
            if (this.dsTimer == null)
            {
                // The timer is created and started only on the first load. Later loads stop it
                // above, and media_MediaOpened starts it again.
                this.dsTimer = new DispatcherTimer();
                this.dsTimer.Interval = TimeSpan.FromMilliseconds(30);
                this.dsTimer.Tick += new EventHandler(dstimer_Tick);
                this.dsTimer.Start();
            }
        }

        /// <summary>
        /// Switches to another file; it does nothing until InitializeControl has stored
        /// BookSettingData. It sets the window title (null becomes empty), re-probes the variants
        /// only outside text view mode with isClearSetting, and reloads without touching the
        /// buttons. With isPlay, the old position carries over: media_MediaOpened seeks the new
        /// file to it and resumes playback.
        /// </summary>
        public void ChangeMediaFile(string playMediaFile, string title, bool isPlay = false, bool isClearSetting = true)
        {
            if (this.BookSettingData != null)
            {
                Window.GetWindow(this).Title = (title == null ? "" : title);

                double seekValue = 1;
                // Text view mode keeps the current speed across the switch when isClearSetting is
                // false; otherwise the speed falls back to 1.0.
                if (this.isTextViewMode && !isClearSetting)
                {
                    seekValue = this.sliderSeek.Value;
                }

                this.StemPlayMediaFile = playMediaFile;
                if (!this.isTextViewMode)
                {
                    if (isClearSetting)
                    {
                        this.prepareUserData();
                    }
                }

                // This must be read before playerInitialize, which rewinds the element.
                seekTimesSpan = this.media.Position;

                this.playerInitialize(this.StemPlayMediaFile, false);

                if (isPlay)
                {
                    this.isReload = true;
                    this.isReloadPlay = true;
                }
                else
                {
                    seekTimesSpan = TimeSpan.Zero;
                }

                if (this.isTextViewMode)
                {
                    // Restores the kept speed after playerInitialize reset it; for example, 1.2
                    // gives a speed of 12. The 1.5 and 0.5 button limits match buttonSpeed_Click's
                    // 15 and 5.
                    this.sliderSeek.Value = seekValue;
                    this.speed = (int)(seekValue * 10);

                    if (this.sliderSeek.Value >= 1.5)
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
        }

        /// <summary>
        /// Completes a load once the element reports the file open. It restarts the stopped timer,
        /// leaves a non-playing element stopped, performs any pending reload seek and resume, and
        /// raises MediaOpened. The speed and total time are refreshed even when the duration is
        /// still unknown.
        /// </summary>
        private void media_MediaOpened(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded || this.media == null)
            {
                return;
            }

            if (this.media.Clock == null && this.media.Source != null && this.media.NaturalDuration != Duration.Automatic)
            {
                if (this.dsTimer != null && !this.dsTimer.IsEnabled)
                {
                    this.dsTimer.Start();
                }

                if (!this.IsPlay)
                {
                    this.media.Play();
                    this.media.Stop();
                }

                if (this.isReload)
                {
                    try
                    {
                        // Restores the position carried over by ChangeMediaFile and arms the
                        // overshoot correction from it. The volume is already at Default here, so
                        // a detected overshoot just disarms the correction.
                        this.media.Position = seekTimesSpan;
                        this.startSeekValue = seekTimesSpan.TotalMilliseconds;
                        this.nowSeekIncrement = 0;

                    }
                    catch
                    { 
                    }

                    this.isReload = false;
                    seekTimesSpan = TimeSpan.Zero;

                    if (this.isReloadPlay)
                    { 
                        // isReloadPlay is set only by ChangeMediaFile with isPlay. Because
                        // playerInitialize left IsPlay false, this PlayMedia call starts playback.
                        PlayMedia();
                        this.isReloadPlay = false;
                    }
                }

                if (this.MediaOpened != null)
                {
                    this.MediaOpened(sender, e);
                }
            }

            this.media.SpeedRatio = this.sliderSeek.Value;

            this.getTotalTime(); //総再生時間取得
        }
        
        private void media_MediaEnded(object sender, RoutedEventArgs e)
        {
            if (this.media == null)
            {
                return;
            }

            if (this.media.Clock == null && this.media.NaturalDuration != Duration.Automatic)
            {
                // While two-times playback still owes its second pass, the end is left to
                // PropTimeText, which calls repeatCheck for that case. Otherwise a playing element
                // goes to repeatCheck(true).
                if (this.checkBoxTwice.IsChecked == true && !this.isSecond)
                {
                    return;
                }

                if (IsPlay)
                {
                    repeatCheck(true);
                }
            }
        }
        //再生エラー
        private void media_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            // InvalidWmpVersionException is ignored without a message. Other errors show a dialog
            // only for the English and Japanese start types.
            if (e.ErrorException is InvalidWmpVersionException)
            {
                return;
            }

            switch (InitializePresentation.StartType)
            {
                case ConstMembers.StartType.English:
                case ConstMembers.StartType.Japanese:
                    MessageBoxEx.Show(Window.GetWindow(this), "エラーが発生しました。" + "\n\n" + "【エラーの詳細】" + Environment.NewLine + e.ErrorException.ToString(), MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Cancel, "OK", "はい", "いいえ", "キャンセル");
                    break;
            }
        }

        /// <summary>
        /// Stops the timer, releases the element's file and nulls the field, so later calls that
        /// check media for null do nothing. Removing the static SystemEvents handler keeps that
        /// static event from holding this control after the window closes.
        /// </summary>
        private void ownerWindow_Closing(object sender, CancelEventArgs e)
        {
            if (this.dsTimer != null)
            {
                this.dsTimer.Stop();
            }
            if (this.media != null && this.media.Source != null)
            { 
                this.media.Close();
                media.Source = null;
                media.Clock = null;
                media = null;
            }
            SystemEvents.UserPreferenceChanged -= systemEvents_UserPreferenceChanged;
        }
        
        /// <summary>
        /// Returns the player to the start. When playing, or when the play button is showing, it
        /// fully reloads the source. Otherwise it sets Position to zero, retrying up to eleven
        /// times until Position reads zero.
        /// </summary>
        public void StopMedia()
        {
            if (this.media == null)
            {
                return;
            }

            if ((this.IsPlay || this.buttonPlay.Visibility == Visibility.Visible) && this.media.Clock == null && this.media.NaturalDuration != Duration.Automatic)
            {
                this.IsPlay = false;
                this.MediaReload();
            }
            else
                if (this.media.Clock == null && this.media.NaturalDuration != Duration.Automatic)
            {
                int max = 1;
                while (this.media.Position != TimeSpan.Zero)
                {
                    try
                    {
                        this.media.Position = TimeSpan.Zero;
                    }
                    catch
                    {
                    }
                    if (max > 10)
                    {
                        break;
                    }
                    max++;
                }
            }
        }

        /// <summary>
        /// Closes and reassigns the same source so the element reopens it. It then repeats
        /// playerInitialize's muted Play/Stop, rewind and volume restore, keeping the current speed
        /// slider value, and shows the play button.
        /// </summary>
        public void MediaReload()
        {
            if (this.media.Source != null)
            {
                var source = this.media.Source;
                this.media.Close();
                this.media.Source = source;
                this.media.Volume = VolumeLemel.Zero;
                this.media.Play();
                this.media.Stop();

                // 総再生時間取得
                this.getTotalTime();

                this.buttonPlay.Visibility = Visibility.Visible;
                this.buttonPause.Visibility = Visibility.Collapsed;

                if (this.media.Clock == null && this.media.NaturalDuration != Duration.Automatic)
                {
                    try
                    {
                        this.media.Position = TimeSpan.Zero;
                    }
                    catch
                    {
                    }
                }

                this.media.Volume = VolumeLemel.Default;
                this.media.SpeedRatio = this.sliderSeek.Value;
                this.media.UpdateLayout();
            }
        }

        /// <summary>
        /// Without reset this toggles: a playing element pauses and a stopped one starts. With
        /// reset, a playing element rewinds to zero and keeps playing, while a stopped one starts.
        /// Starting loads StemPlayMediaFile only when Source is null, applies the speed slider and
        /// sets IsPlay. Nothing happens until the media has opened without a clock.
        /// </summary>
        public void PlayMedia(bool reset = false)
        {
            if (this.media.Clock == null && this.media.NaturalDuration != Duration.Automatic)
            {
                if (reset)
                {
                    if (this.IsPlay)
                    {
                        try
                        {
                            this.media.Position = TimeSpan.Zero;
                        }
                        catch
                        {
                        }
                        this.buttonPlay.Visibility = Visibility.Collapsed;
                        this.buttonPause.Visibility = Visibility.Visible;
                    }
                    else
                        if (!String.IsNullOrEmpty(this.StemPlayMediaFile))
                    {
                        if (this.media.Source == null)
                        {
                            this.media.Source = new Uri(this.StemPlayMediaFile);
                        }
                        this.media.SpeedRatio = this.sliderSeek.Value;
                        this.media.UpdateLayout();
                        this.media.Play();

                        this.IsPlay = true;
                        this.buttonPlay.Visibility = Visibility.Collapsed;
                        this.buttonPause.Visibility = Visibility.Visible;
                    }
                }
                else
                    if (IsPlay)
                {
                    this.media.Pause();

                    this.IsPlay = false;
                    this.buttonPlay.Visibility = Visibility.Visible;
                    this.buttonPause.Visibility = Visibility.Collapsed;
                }
                else
                        if (!String.IsNullOrEmpty(this.StemPlayMediaFile))
                {
                    if (this.media.Source == null)
                    {
                        this.media.Source = new Uri(this.StemPlayMediaFile);
                    }
                    this.media.SpeedRatio = this.sliderSeek.Value;
                    this.media.UpdateLayout();
                    this.media.Play();

                    this.IsPlay = true;
                    this.buttonPlay.Visibility = Visibility.Collapsed;
                    this.buttonPause.Visibility = Visibility.Visible;
                }

                this.media.UpdateLayout();
            }
        }

        //反復チェックボックスがチェックされている場合、反復する
        private void repeatCheck(bool isEnd = false)
        {
            // Decides what happens when a segment or the media ends. isEnd is true when called
            // from media_MediaEnded, or from PropTimeText while stopped. With false and no GoNext
            // subscriber, the final branch does nothing.
            if (!String.IsNullOrEmpty(this.StemPlayMediaFile) && this.media.Clock == null && this.media.NaturalDuration != Duration.Automatic)
            {
                // 反復再生するか一文ごと再生する場合は
                if (this.checkBoxRepeat.IsChecked == true && this.checkBoxAllPlay.IsChecked == true
                    || this.checkBoxTwice.IsChecked == true && !this.isSecond)
                {
                    // Repeat-all, or the first pass under two-times playback, rewinds without
                    // stopping. It goes to 250 ms before startTime with the volume muted, or to
                    // zero when there is no start, and marks the second pass; e.g. a startTime of
                    // 8000 seeks to 7750.
                    if (this.startTime != 0)
                    {
                        this.media.Volume = VolumeLemel.Zero;
                        double seekTime = (this.startTime - marginTime) < 0 ? 0 : (this.startTime - marginTime);
                        try
                        {
                            this.media.Position = TimeSpan.FromMilliseconds(seekTime);
                            this.startSeekValue = seekTime;
                            this.nowSeekIncrement = 0;
                        }
                        catch
                        {
                        }
                    }
                    else
                    { 
                        try
                        {
                            this.media.Position = TimeSpan.Zero;
                        }
                        catch
                        {
                        }
                    }

                    this.isSecond = true;
                    return;
                }
                else // 二回再生にチェックがついている場合は、isSecondを変更し続ける。
                    if (this.checkBoxTwice.IsChecked == true)
                    {
                        // Reached after the second pass. Clearing isSecond lets the next segment
                        // or loop play twice again, and execution continues to the end handling
                        // below.
                        this.isSecond = false;
                    }

                // 繰り返し再生・一文ごと再生
                if (this.checkBoxRepeat.IsChecked == true && this.checkBoxAllPlay.IsChecked == true)
                {
                    this.StopMedia();

                    if (this.startTime != 0)
                    {
                        this.media.Volume = VolumeLemel.Zero;
                        double time = (this.startTime - marginTime) < 0 ? 0 : (this.startTime - marginTime);
                        isReload = true;
                        seekTimesSpan = TimeSpan.FromMilliseconds(time);
                    }
                }
                else// 繰り返し再生、設問ごと再生でもない
                {
                    // GoNext subscribers receive the segment's end. Without one, only a true end
                    // acts: it rewinds and keeps playing when repeat is checked, or stops
                    // otherwise.
                    if (this.GoNext != null)
                    {
                        this.GoNext(null, EventArgs.Empty);
                    }
                    else
                    {
                        if (isEnd)
                        {
                            // 文章ごと、単語ごと再生
                            if (this.checkBoxRepeat.IsChecked == true)
                            {
                                try
                                {
                                    this.media.Position = TimeSpan.Zero;
                                }
                                catch
                                {
                                }
                                this.buttonPlay.Visibility = Visibility.Collapsed;
                                this.buttonPause.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                this.StopMedia();
                            }
                        }
                    }
                }
            }
        }

        //総再生時間取得
        private void getTotalTime()
        {
            // The displayed total is the duration divided by the speed slider; e.g. 90,000 ms at
            // 0.5 shows 00:03:00. The progress slider maximum stays the unscaled duration to match
            // PropSliderValue's raw position.
            if (this.media.Clock == null && this.media.NaturalDuration != Duration.Automatic)
            {
                // シークの値によって時間が変わるので、除算しておく。
                TimeSpan time = TimeSpan.FromMilliseconds(this.media.NaturalDuration.TimeSpan.TotalMilliseconds / this.sliderSeek.Value);
                this.totalTime = String.Format("{0:00}", time.Hours) + ":" + String.Format("{0:00}", time.Minutes) + ":" + String.Format("{0:00}", time.Seconds);
                this.sliderProgress.Maximum = this.media.NaturalDuration.TimeSpan.TotalMilliseconds;
            }
        }

        /// <summary>
        /// Raw media position in milliseconds, or 0 before the media has opened. The setter seeks
        /// there, arms the overshoot correction (which re-seeks only while muted) and notifies.
        /// </summary>
        public double PropSliderValue
        {
            get
            {
                if (this.media != null && this.media.Clock == null && this.media.NaturalDuration != Duration.Automatic)
                {
                    TimeSpan? time = TimeSpan.FromMilliseconds(this.media.Position.TotalMilliseconds);
                    return time.HasValue ? time.Value.TotalMilliseconds : TimeSpan.Zero.TotalMilliseconds;
                }
                else
                {
                    return TimeSpan.Zero.TotalMilliseconds;
                }
            }
            set
            {
                if (this.media != null && this.media.Clock == null && this.media.NaturalDuration != Duration.Automatic)
                {
                    try
                    {
                        this.media.Position = TimeSpan.FromMilliseconds(value);
                        this.startSeekValue = value;
                        this.nowSeekIncrement = 0;
                    }
                    catch
                    {
                    }
                    this.OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Read on each timer notification, so besides formatting "hh:mm:ss/total" it drives
        /// playback. Current and total times are both divided by the speed slider; e.g. a position
        /// of 30,000 at 1.5 shows 00:00:20.
        /// </summary>
        public string PropTimeText
        {
            get
            {
                TimeSpan time;

                // シークバーの値は時間を修正しないので、ここで割り算しておく
                double nowTimeMilliseconds = this.media.Position.TotalMilliseconds / this.sliderSeek.Value;

                if (this.media != null && this.media.Clock == null && this.media.NaturalDuration != Duration.Automatic)
                {
                    time = TimeSpan.FromMilliseconds(nowTimeMilliseconds);

                    // シークの値によって時間が変わるので、除算しておく。
                    double totalTimeMilliseconds = this.media.NaturalDuration.TimeSpan.TotalMilliseconds / this.sliderSeek.Value;

                    if (IsPlay)
                    {
                        // Restores the volume after a muted seek once playback is within 50 scaled
                        // ms of startTime; e.g. a startTime of 5000 at speed 1 unmutes once the
                        // position passes 4950.
                        if (this.media.Volume == VolumeLemel.Zero && ((this.startTime / this.sliderSeek.Value) - nowTimeMilliseconds) < 50)
                        {
                            this.media.Volume = VolumeLemel.Default;
                        }

                        // Past the end, or at the end while a second pass is pending, repeatCheck
                        // runs. Otherwise, reaching endTime (scaled the same way) ends the
                        // segment, and an endTime of 0 disables that check.
                        if (totalTimeMilliseconds < nowTimeMilliseconds || (totalTimeMilliseconds <= nowTimeMilliseconds && this.checkBoxTwice.IsChecked == true && !this.isSecond))
                        {
                            try
                            {
                                repeatCheck();
                            }
                            catch
                            {
                            }
                        }
                        else if (nowTimeMilliseconds >= this.endTime / this.sliderSeek.Value && this.endTime != 0)
                        {
                            repeatCheck();
                        }
                    }
                    else
                    {
                        // A stopped element sitting at the end is handled like a media end.
                        if (totalTimeMilliseconds <= nowTimeMilliseconds)
                        {
                            repeatCheck(true);
                        }
                    }
                }
                else
                {
                    time = TimeSpan.Zero;
                }

                return String.Format("{0:00}", time.Hours) + ":" + String.Format("{0:00}", time.Minutes) + ":" + String.Format("{0:00}", time.Seconds) + "/" + totalTime;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Media shorter than 2 seconds that sits exactly at its end is stopped unless repeat is
        /// checked, and then no notification is sent. Otherwise both property names are raised, so
        /// the bindings re-read the slider value and the time text.
        /// </summary>
        private void OnPropertyChanged()
        {
            if (this.media != null && this.media.NaturalDuration != Duration.Automatic && this.media.NaturalDuration.HasTimeSpan)
            {
                if (this.media.NaturalDuration.TimeSpan.TotalSeconds < 2)
                {
                    if (this.media.Position == this.media.NaturalDuration.TimeSpan)
                    {
                        if (this.checkBoxRepeat.IsChecked == false || this.checkBoxRepeat.IsChecked == null)
                        {
                            this.StopMedia();
                            return;
                        }
                    }
                }

                //再生状態
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("PropSliderValue"));
                    this.PropertyChanged(this, new PropertyChangedEventArgs("PropTimeText"));
                }
            }
        }

        private void buttonRolePlaying_Click(object sender, RoutedEventArgs e)
        {
            this.popupRoleList.IsOpen = true;
        }

        private void checkBoxRole_Click(object sender, RoutedEventArgs e)
        {
            if (RoleChanged != null)
            {
                RoleChanged(null, EventArgs.Empty);
            }
        }

        private void comboBoxListeningType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Derives the play-type variants from the selected listening file; e.g. "u1_di.wma"
            // yields "u1_di_ph.wma" and so on.
            setPlayTypeFileName(setListeningType());

            if (this.IsLoaded)
            {
                if (this.media.Source != null)
                {
                    this.StopMedia();
                }

                // Once loaded, playback stops and the normal play type is reselected. Clearing
                // SelectedIndex first makes the reselection a real selection change even when
                // normal was already selected.
                comboBoxPlayType.SelectedIndex = -1;
                comboBoxItemPlayNormal.IsSelected = true;
            }
        }

        private void comboBoxPlayType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores the -1 clear from the listening handler and disabled items. Otherwise it
            // stops current playback before switching variant.
            if (this.IsLoaded && this.comboBoxPlayType.SelectedIndex != -1)
            {
                ComboBoxItem comboBoxItem = this.comboBoxPlayType.SelectedItem as ComboBoxItem;
                if (comboBoxItem != null)
                {
                    if (comboBoxItem.IsEnabled == true)
                    {
                        if (this.media.Source != null)
                        {
                            this.StopMedia();
                        }

                        setPlayType();
                    }
                }
            }
        }

        private void comboBoxPlayTypeForJapanese_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same guard and flow as comboBoxPlayType_SelectionChanged, for the Japanese reading
            // selector.
            if (this.IsLoaded && this.comboBoxPlayTypeForJapanese.SelectedIndex != -1)
            {
                ComboBoxItem comboBoxItem = this.comboBoxPlayTypeForJapanese.SelectedItem as ComboBoxItem;
                if (comboBoxItem != null)
                {
                    if (comboBoxItem.IsEnabled == true)
                    {
                        if (this.media.Source != null)
                        {
                            this.StopMedia();
                        }

                        setPlayTypeForJapanese();
                    }
                }
            }
        }

        // 閲覧モード
        public void ReadOnlyMode()
        {
            // Applies the ReadOnlyEllipseButtonStyle resource to all five transport buttons. When
            // the resource is not found, the buttons keep their style.
            Style style = this.TryFindResource("ReadOnlyEllipseButtonStyle") as Style;
            if (style != null)
            {
                this.buttonPlay.Style = style;
                this.buttonPause.Style = style;
                this.buttonStop.Style = style;
                this.buttonSpeedDown.Style = style;
                this.buttonSpeedUp.Style = style;
            }
        }

        // メディアの総再生時間(ミリ秒)を返す
        public double GetTotalTime()
        {
            // Unlike getTotalTime, this returns the raw, unscaled duration in milliseconds. It
            // returns -1 while the duration is unknown or after the window has closed.
            double totalTime = -1;
            if (this.media != null)
            {
                if (this.media.NaturalDuration.HasTimeSpan)
                {
                    totalTime = this.media.NaturalDuration.TimeSpan.TotalMilliseconds;
                }
            }

            return totalTime;
        }

        // 再生時間をリセットする
        public void ResetPlayTime() {
            // Clears the segment: afterwards repeats rewind to zero, and PropTimeText no longer
            // stops at an end time.
            this.startTime = 0;
            this.endTime = 0;
        }
    }
}
