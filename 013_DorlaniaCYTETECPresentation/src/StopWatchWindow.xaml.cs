/*
 * Runs a topmost window with two modes: a stopwatch that counts up to a one-hour cap, and a
 * countdown timer set in minutes and seconds. A DispatcherTimer ticking every 10 ms redraws the
 * display, but each tick works the time out from the wall clock: elapsed time is the current time
 * minus click_start_time minus the summed pause lengths in timespan_pause. The start, stop, pause
 * and restart handlers move TimerState between Default, Active and Pause and swap which buttons
 * are shown. init returns everything to Default and runs on load, on a tab change, on reset and
 * clear, and when Stop is pressed in timer mode. The timer setting and the chosen mode are read
 * from BookSettingData on load and written back when the window closes.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using System.Media;
using System.Threading;
using System.Windows.Input;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// StopWatchWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class StopWatchWindow : Window
    {
        /// <summary>
        /// Default means idle or reset, Active means the clock is running, and Pause means it is
        /// held with stop_time recorded, so the held span can be added to timespan_pause on resume.
        /// </summary>
        enum TimerState
        {
            Active,
            Pause,
            Default
        }
        /// <summary>
        /// Minutes, seconds and hundredths, each padded to two digits. Minutes come from
        /// TotalMinutes, so they do not wrap at an hour; for example 75.5 seconds shows as
        /// 01:15.50.
        /// </summary>
        const string timerFormat = "{0:00}:{1:00}.{2:00}";
        /// <summary>
        /// Cast to and from the int stored in BookSettingData.StopWatchMode, so StopWatch is 0 and
        /// Timer is 1; reordering the members changes what saved settings mean.
        /// </summary>
        enum Mode
        {
            StopWatch,
            Timer
        }
        private BookSettingData bookSettingData;
        private TimerState timerState = TimerState.Default;
        private Mode mode;
        /// <summary>
        /// Created once and reused: init stops it rather than replacing it, and the constructor
        /// attaches the Tick handler a single time.
        /// </summary>
        private DispatcherTimer dispatcherTimer = new DispatcherTimer();
        private DateTime start_time = default(DateTime);   // スタートボタンを押した時刻   
        private DateTime stop_time = default(DateTime);    // ストップボタンを押した時刻
        private TimeSpan timespan_pause = default(TimeSpan);    // 再開までに経過した時間
        /// <summary>
        /// Origin of the elapsed-time calculation in timer_Tick. It is set only when starting from
        /// Default, whereas start_time is reused as a scratch value when resuming and then cleared.
        /// </summary>
        private DateTime click_start_time = default(DateTime);  // start_timeと異なる挙動があったため追加
        private DateTime now_time = default(DateTime);
        private TimeSpan display_time = default(TimeSpan);
        /// <summary>
        /// Countdown length read from the input fields at start; it stays zero in stopwatch mode.
        /// </summary>
        private TimeSpan set_time = default(TimeSpan);
        private readonly TimeSpan ZERO_TIME = new TimeSpan(0, 0, 0, 0, 0);
        private readonly TimeSpan MILLI_TIME = new TimeSpan(0, 0, 0, 0, 999);
        /// <summary>
        /// Stopwatch cap of 60 minutes; reaching it freezes the display at 60:00.00 and returns the
        /// state to Default.
        /// </summary>
        private readonly TimeSpan MAX_TIME = new TimeSpan(0, 60, 0);

        /// <summary>
        /// The settings object is kept, read in Window_Loaded and written in Window_Closing, so
        /// whoever holds it sees the updated timer text and mode after the window closes.
        /// </summary>
        public StopWatchWindow(BookSettingData bookSettingData)
        {
            InitializeComponent();

            this.bookSettingData = bookSettingData;

            // Ticks only trigger redraws. The shown time is recomputed from DateTime.Now on each
            // tick, so late or skipped ticks add no drift.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 10);
            dispatcherTimer.Tick += new EventHandler(timer_Tick);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The saved value has the min:sec form written by saveInputData; for example 05:30
            // puts 05 and 30 into the fields. An empty value leaves the fields as they are.
            if (!string.IsNullOrEmpty(this.bookSettingData.TimerSetTime))
            {
                string[] dataArray = this.bookSettingData.TimerSetTime.Split(':');
                this.text_min.Text = dataArray[0];
                this.text_sec.Text = dataArray[1];
            }

            // The mode is set before init so that init picks the matching button layout and input
            // field visibility.
            this.mode = (Mode)this.bookSettingData.StopWatchMode;
            this.Topmost = true;
            init();
            addEventNumKey();

            if(this.mode == Mode.StopWatch)
            {
                this.tabItemStopwatch.IsSelected = true;
            }
            else if(this.mode == Mode.Timer)
            {
                this.tabItemTimer.IsSelected = true;
            }

            // Subscribed only after the saved tab is selected, so that initial selection does not
            // run modeChanged and a second init.
            tabControlSelector.SelectionChanged += new SelectionChangedEventHandler(modeChanged);

        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The empty catch means an error while saving does not cancel the close.
            try
            {
                dispatcherTimer.Stop();
                this.saveInputData();
            }
            catch
            {
            }
        }

        /// <summary>
        /// フォームデータ（タイマー設定時間）保存
        /// </summary>
        private void saveInputData()
        {
            this.bookSettingData.TimerSetTime = string.Format("{0}:{1}", this.text_min.Text, this.text_sec.Text);
            this.bookSettingData.StopWatchMode = (int)this.mode;
        }

        /// <summary>
        /// Only shown in timer mode. It freezes the countdown, records when the pause began for
        /// button_restart, and re-enables the other tab while the countdown is held.
        /// </summary>
        private void button_pause_Click(object sender, RoutedEventArgs e)  // 一時停止ボタン
        {
            dispatcherTimer.Stop();
            stop_time = DateTime.Now;
            timerState = TimerState.Pause;
            modeButtonEnabledChange(true);
            this.button_pause.Visibility = Visibility.Collapsed;
            this.button_restart.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Resumes a paused countdown by adding the time spent paused to timespan_pause, which
        /// timer_Tick subtracts. For example, pausing at 10.0 s and resuming at 14.5 s adds 4.5 s.
        /// If the state is not Pause, only the buttons and the tab lock change.
        /// </summary>
        private void button_restart_Click(object sender, RoutedEventArgs e)
        {
            if (timerState == TimerState.Pause)
            {
                start_time = DateTime.Now;
                timespan_pause = timespan_pause.Add(start_time - stop_time);
                // Both marks are cleared once their difference has been folded into
                // timespan_pause.
                stop_time = default(DateTime);
                start_time = default(DateTime);

                dispatcherTimer.Start();
                timerState = TimerState.Active;
            }
            modeButtonEnabledChange(false);
            this.button_restart.Visibility = Visibility.Collapsed;
            this.button_pause.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Starts fresh from Default or resumes from Pause. In stopwatch mode Stop leaves the state
        /// at Pause, so pressing Start again goes through the resume branch.
        /// </summary>
        private void button_start_Click(object sender, RoutedEventArgs e)  // スタートボタン
        {
            // Taken before the state check so that the resume branch can measure how long the
            // clock was held.
            start_time = DateTime.Now;

            if (timerState == TimerState.Default)
            {
                click_start_time = DateTime.Now;
                if (mode == Mode.Timer)
                {
                    // A 00:00 setting does nothing: the handler returns before the clock starts,
                    // and the buttons stay as they are.
                    if (this.text_min.Text == "00" && this.text_sec.Text == "00")
                    {
                        return;
                    }
                    // The TextChanged handlers keep each field between 0 and 60, so 60 seconds is
                    // allowed and 01:60 becomes two minutes.
                    set_time = new TimeSpan(0, 0, int.Parse(this.text_min.Text), int.Parse(this.text_sec.Text));
                    // Shows the full setting at once instead of waiting for the first tick.
                    this.messageTime.Text = String.Format(timerFormat, (int)set_time.TotalMinutes, set_time.Seconds, set_time.Milliseconds / 10);
                    this.messageTime.Visibility = Visibility.Visible;
                    this.GridInputField.Visibility = Visibility.Collapsed;
                    this.button_clear.Visibility = Visibility.Collapsed;
                    this.button_pause.Visibility = Visibility.Visible;
                }
                if (mode == Mode.StopWatch)
                {
                    // A fresh stopwatch run drops any pause time left over from a run that ended
                    // at the one-hour cap.
                    timespan_pause = default(TimeSpan);
                }
            }
            else if (timerState == TimerState.Pause)
            {
                timespan_pause = timespan_pause.Add(start_time - stop_time);
                stop_time = default(DateTime);
                start_time = default(DateTime);
            }

            dispatcherTimer.Start();
            timerState = TimerState.Active;
            modeButtonEnabledChange(false);
            this.button_start.Visibility = Visibility.Collapsed;
            this.button_stop.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// In stopwatch mode Stop acts as a pause that Start can resume. In timer mode it abandons
        /// the countdown and resets through init.
        /// </summary>
        private void button_stop_Click(object sender, RoutedEventArgs e)  // ストップボタン
        {
            if (mode == Mode.StopWatch)
            {
                dispatcherTimer.Stop();
                stop_time = DateTime.Now;
                timerState = TimerState.Pause;
                modeButtonEnabledChange(true);
                this.button_stop.Visibility = Visibility.Collapsed;
                this.button_start.Visibility = Visibility.Visible;
            }
            else
            {
                init();
            }
        }

        /// <summary>
        /// Unlike reset, this also zeroes the entered setting before returning to the idle layout.
        /// </summary>
        private void button_clear_Click(object sender, RoutedEventArgs e)
        {
            this.text_min.Text = "00";
            this.text_sec.Text = "00";
            init();
        }

        private void button_reset_Click(object sender, RoutedEventArgs e)
        {
            init();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (timerState == TimerState.Active)
            {
                now_time = DateTime.Now;
                if (mode == Mode.StopWatch)
                {
                    // Example: started at 0 s, held for 4 s, now at 30 s gives 26 s, shown as
                    // 00:26.00.
                    display_time = (now_time - click_start_time) - timespan_pause;
                    // At the cap the display is clamped and the state goes to Default, so the next
                    // Start begins a new run from zero.
                    if (display_time >= MAX_TIME)
                    {
                        display_time = MAX_TIME;
                        dispatcherTimer.Stop();
                        timerState = TimerState.Default;
                        modeButtonEnabledChange(true);
                        this.button_stop.Visibility = Visibility.Collapsed;
                        this.button_start.Visibility = Visibility.Visible;
                    }
                    this.messageTimeStopWatch.Text = String.Format(timerFormat, (int)display_time.TotalMinutes, display_time.Seconds, display_time.Milliseconds / 10);
                }
                else if (mode == Mode.Timer)
                {
                    // The remaining time is the setting minus the net elapsed time. For example,
                    // with 01:30 set, 25 s since start and 5 s paused, 70 s remain, shown as
                    // 01:10.00.
                    display_time = set_time - ((now_time - click_start_time) - timespan_pause);
                    // At or below zero the value is clamped, so no negative time is shown. Then
                    // the ended message appears, pause is disabled and a system sound plays. Start
                    // stays hidden, so Stop, which calls init, returns to the setting view.
                    if (display_time <= ZERO_TIME)
                    {
                        display_time = ZERO_TIME;
                        dispatcherTimer.Stop();
                        timerState = TimerState.Default;
                        this.messageEnded.Visibility = Visibility.Visible;
                        modeButtonEnabledChange(true);
                        this.button_pause.IsEnabled = false;
                        soundPlay();
                    }
                    this.messageTime.Text = String.Format(timerFormat, (int)display_time.TotalMinutes, display_time.Seconds, display_time.Milliseconds / 10); ;

                }
            }
        }

        /// <summary>
        /// タイマー設定入力
        /// （分）テキスト変更時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void text_min_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Pads the value to two digits, so 7 becomes 07, and replaces anything above 60 with
            // 00. The caret then moves past the second character, so typed digits keep arriving
            // from the right.
            this.text_min.Text = string.Format("{0:00}", int.Parse(this.text_min.Text));

            if (60 < int.Parse(this.text_min.Text))
            {
                this.text_min.Text = string.Format("{0:00}", 0);
            }

            this.text_min.Select(2, 0);
        }

        /// <summary>
        /// タイマー設定入力
        /// （秒）テキスト変更時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void text_sec_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same rule as the minutes field: two-digit padding, and any value above 60 falls back
            // to 00.
            this.text_sec.Text = string.Format("{0:00}", int.Parse(this.text_sec.Text));

            if (60 < int.Parse(this.text_sec.Text))
            {
                this.text_sec.Text = string.Format("{0:00}", 0);
            }

            this.text_sec.Select(2, 0);
        }

        /// <summary>
        /// タイマー設定入力
        /// （分）フォーカスを受け取ったとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void text_min_GotFocus(object sender, RoutedEventArgs e)
        {
            // Puts the caret after the second character whenever the field gains focus.
            this.text_min.Select(2, 0);
        }

        /// <summary>
        /// タイマー設定入力
        /// （秒）フォーカスを受け取ったとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void text_sec_GotFocus(object sender, RoutedEventArgs e)
        {
            this.text_sec.Select(2, 0);
        }

        /// <summary>
        /// 分・秒のテキスト置換
        /// </summary>
        /// <param name="baseText"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private string keyToFormatMinSec(string baseText, KeyEventArgs e)
        {
            // Digit keys on the main row and on the numeric pad map to the same digit; any other
            // key leaves the text unchanged.
            string resultText = baseText;

            switch (e.Key)
            {
                case Key.D0:
                case Key.NumPad0:
                    resultText = toFormatMinSec(baseText, "0");
                    break;
                case Key.D1:
                case Key.NumPad1:
                    resultText = toFormatMinSec(baseText, "1");
                    break;
                case Key.D2:
                case Key.NumPad2:
                    resultText = toFormatMinSec(baseText, "2");
                    break;
                case Key.D3:
                case Key.NumPad3:
                    resultText = toFormatMinSec(baseText, "3");
                    break;
                case Key.D4:
                case Key.NumPad4:
                    resultText = toFormatMinSec(baseText, "4");
                    break;
                case Key.D5:
                case Key.NumPad5:
                    resultText = toFormatMinSec(baseText, "5");
                    break;
                case Key.D6:
                case Key.NumPad6:
                    resultText = toFormatMinSec(baseText, "6");
                    break;
                case Key.D7:
                case Key.NumPad7:
                    resultText = toFormatMinSec(baseText, "7");
                    break;
                case Key.D8:
                case Key.NumPad8:
                    resultText = toFormatMinSec(baseText, "8");
                    break;
                case Key.D9:
                case Key.NumPad9:
                    resultText = toFormatMinSec(baseText, "9");
                    break;
            }

            // Every key is marked handled, non-digits included, so the TextBox never inserts the
            // typed character itself; the only edit comes from the returned text.
            e.Handled = true;
            return resultText;
        }

        /// <summary>
        /// テキストの置換
        /// </summary>
        /// <param name="baseText"></param>
        /// <param name="appendText"></param>
        /// <returns></returns>
        private string toFormatMinSec(string baseText, string appendText)
        {
            if (appendText == null || appendText == "")
            {
                return baseText;
            }
            // Drops the first character and appends the new digit, so entry shifts left: 05 plus 3
            // gives 53, and 07 plus 9 gives 79, which TextChanged then turns into 00. This relies
            // on baseText having at least two characters, which the TextChanged padding keeps.
            return baseText.Substring(1, 1) + appendText;
        }

        /// <summary>
        /// The parameters come in the fixed order reset, clear, pause, restart, start, stop; true
        /// shows a button and false collapses it.
        /// </summary>
        private void buttonVisibleSet(bool resetButtonVisble, bool clearButtonVisble, bool pauseButtonVisble, bool restartButtonVisble, bool startButtonVisble, bool stopButtonVisble)
        {
            this.button_reset.Visibility = resetButtonVisble ? Visibility.Visible : Visibility.Collapsed;
            this.button_clear.Visibility = clearButtonVisble ? Visibility.Visible : Visibility.Collapsed;
            this.button_pause.Visibility = pauseButtonVisble ? Visibility.Visible : Visibility.Collapsed;
            this.button_restart.Visibility = restartButtonVisble ? Visibility.Visible : Visibility.Collapsed;
            this.button_start.Visibility = startButtonVisble ? Visibility.Visible : Visibility.Collapsed;
            this.button_stop.Visibility = stopButtonVisble ? Visibility.Visible : Visibility.Collapsed;
        }

        private void text_min_KeyDowned(object sender, KeyEventArgs e)
        {
            this.text_min.Text = this.keyToFormatMinSec(this.text_min.Text, e);
        }

        private void text_sec_KeyDowned(object sender, KeyEventArgs e)
        {
            this.text_sec.Text = this.keyToFormatMinSec(this.text_sec.Text, e);
        }

        /// <summary>
        /// Any tab switch runs init, which discards a paused or finished run. While a run is active
        /// the other tab is disabled, so the switch cannot happen then.
        /// </summary>
        private void modeChanged(object sender, RoutedEventArgs e)
        {
            if (tabItemStopwatch.IsSelected == true)
            {
                mode = Mode.StopWatch;
            }
            else if (tabItemTimer.IsSelected == true)
            {
                mode = Mode.Timer;
            }
            init();
        }

        /// <summary>
        /// Only the tab of the mode not in use is toggled, so passing false stops the user from
        /// switching modes mid-run.
        /// </summary>
        private void modeButtonEnabledChange(bool enable)
        {
            if (mode == Mode.Timer)
            {
                tabItemStopwatch.IsEnabled = enable;
            }
            else if (mode == Mode.StopWatch)
            {
                tabItemTimer.IsEnabled = enable;
            }
        }

        /// <summary>
        /// Opens or closes the minutes keypad popup. It is also wired to that keypad's OK button,
        /// so OK closes the popup.
        /// </summary>
        private void tenkey1_Click(object sender, RoutedEventArgs e)
        {
            this.popkey1.IsOpen = !this.popkey1.IsOpen;
        }

        private void tenkey2_Click(object sender, RoutedEventArgs e)
        {
            this.popkey2.IsOpen = !this.popkey2.IsOpen;
        }

        /// <summary>
        /// The digit buttons of each keypad share one handler that reads the digit from the
        /// button's Tag. Keypad 1 edits the minutes field and keypad 2 edits the seconds field.
        /// </summary>
        private void addEventNumKey()
        {
            UCNumKeyItem1.NumKey0.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey1_buttonNumKey_Click));
            UCNumKeyItem1.NumKey1.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey1_buttonNumKey_Click));
            UCNumKeyItem1.NumKey2.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey1_buttonNumKey_Click));
            UCNumKeyItem1.NumKey3.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey1_buttonNumKey_Click));
            UCNumKeyItem1.NumKey4.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey1_buttonNumKey_Click));
            UCNumKeyItem1.NumKey5.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey1_buttonNumKey_Click));
            UCNumKeyItem1.NumKey6.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey1_buttonNumKey_Click));
            UCNumKeyItem1.NumKey7.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey1_buttonNumKey_Click));
            UCNumKeyItem1.NumKey8.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey1_buttonNumKey_Click));
            UCNumKeyItem1.NumKey9.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey1_buttonNumKey_Click));
            UCNumKeyItem1.NumKeyclear.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey1_buttonNumKeyClear_Click));
            UCNumKeyItem1.NumKeyOK.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.tenkey1_Click));

            UCNumKeyItem2.NumKey0.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey2_buttonNumKey_Click));
            UCNumKeyItem2.NumKey1.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey2_buttonNumKey_Click));
            UCNumKeyItem2.NumKey2.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey2_buttonNumKey_Click));
            UCNumKeyItem2.NumKey3.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey2_buttonNumKey_Click));
            UCNumKeyItem2.NumKey4.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey2_buttonNumKey_Click));
            UCNumKeyItem2.NumKey5.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey2_buttonNumKey_Click));
            UCNumKeyItem2.NumKey6.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey2_buttonNumKey_Click));
            UCNumKeyItem2.NumKey7.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey2_buttonNumKey_Click));
            UCNumKeyItem2.NumKey8.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey2_buttonNumKey_Click));
            UCNumKeyItem2.NumKey9.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey2_buttonNumKey_Click));
            UCNumKeyItem2.NumKeyclear.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.UCNumKey2_buttonNumKeyClear_Click));
            UCNumKeyItem2.NumKeyOK.AddHandler(Button.ClickEvent, new RoutedEventHandler(this.tenkey2_Click));
        }

        private void UCNumKey1_buttonNumKey_Click(object sender, RoutedEventArgs e)
        {
            var button = (Button)sender;
            // Uses the same left shift as keyboard entry, after which the field's TextChanged
            // handler applies the 0 to 60 rule.
            this.text_min.Text = this.toFormatMinSec(this.text_min.Text, button.Tag.ToString());
        }

        private void UCNumKey2_buttonNumKey_Click(object sender, RoutedEventArgs e)
        {
            var button = (Button)sender;
            this.text_sec.Text = this.toFormatMinSec(this.text_sec.Text, button.Tag.ToString());
        }

        private void UCNumKey1_buttonNumKeyClear_Click(object sender, RoutedEventArgs e)
        {
            // Clears only the minutes field, unlike button_clear, which also resets the window.
            this.text_min.Text = "00";
        }

        private void UCNumKey2_buttonNumKeyClear_Click(object sender, RoutedEventArgs e)
        {
            this.text_sec.Text = "00";
        }

        // 初期化
        private void init()
        {
            // Returns to the idle state of the current mode: the clock is stopped, the times are
            // zeroed, both displays read 00:00.00, the tabs are unlocked, and pause is re-enabled
            // after a finished countdown disabled it.
            timerState = TimerState.Default;
            // 実行中であれば停止します
            dispatcherTimer.Stop();
            resetTime();
            this.messageEnded.Visibility = Visibility.Hidden;
            this.messageTime.Text = "00:00.00";
            this.messageTimeStopWatch.Text = "00:00.00";
            modeButtonEnabledChange(true);
            this.button_pause.IsEnabled = true;

            // The stopwatch shows Reset and Start without the input grid. The timer shows Clear
            // and Start with the input grid and hides its running display.
            if (this.mode == Mode.StopWatch)
            {
                buttonVisibleSet(true, false, false, false, true, false);
                this.GridInputField.Visibility = Visibility.Collapsed;
            }
            else if (this.mode == Mode.Timer)
            {
                buttonVisibleSet(false, true, false, false, true, false);
                this.messageTime.Visibility = Visibility.Collapsed;
                this.GridInputField.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// default(DateTime) marks a time as unset and default(TimeSpan) is zero, so later
        /// calculations start with no carried-over pause or setting.
        /// </summary>
        private void resetTime()
        {
            stop_time = default(DateTime);
            start_time = default(DateTime);
            click_start_time = default(DateTime);
            timespan_pause = default(TimeSpan);
            now_time = default(DateTime);
            set_time = default(TimeSpan);
            display_time = default(TimeSpan);
        }

        private void soundPlay()
        {
            try
            {
                // Sound errors are swallowed, so the finished countdown still updates its display.
                SystemSounds.Exclamation.Play();
            }
            catch
            {
            }
        }
    }
}
