/*
 * Holds the flash card options as plain properties, each reading and writing a backing field, with
 * defaults set in the field initializers. Several bool groups each read as one choice: question
 * language (five flags, English by default), order (text order or random), switching (manual or
 * automatic) and repeat (once or twice). The setters store values as given, so keeping exactly one
 * flag per group true is left to callers. Cards 1 to 3 each have show, English, Japanese,
 * specified-order and mute flags.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Interop;

using Dorlania.CYTETEC.Presentation.Classes;
using Dorlania.CYTETEC.Common;
using Dorlania.CYTETEC.Common.IO;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// フラッシュカードの設定データ
    /// </summary>
    public class FlashCardSettingData
    {
        #region メンバ
        /// <summary>
        /// コード47063　英依存で作成
        /// </summary>
        private bool languageSettingEng = true;
        /// <summary>
        /// With languageSettingEng true above, exactly one of the five language flags starts true.
        /// </summary>
        private bool languageSettingJpn = false;
        private bool languageSettingEngJpn = false;
        private bool languageSettingJpnEng = false;
        private bool languageSettingCustom = false;
        /// <summary>
        /// Order defaults to text order rather than random.
        /// </summary>
        private bool orderSettingBook = true;
        private bool orderSettingRandom = false;
        /// <summary>
        /// Switching defaults to the automatic choice, with manual off.
        /// </summary>
        private bool changeSettingManual = false;
        private bool changeSettingAuto = true;
        /// <summary>
        /// Display and silence times are plain ints with no range check; they default to 2 and 3,
        /// and any value, including zero or a negative one, is stored unchanged.
        /// </summary>
        private int displayTimeSetting = 2;
        private int silenceTimeSetting = 3;
        private bool markSetting = true;
        private bool kanaSetting = true;
        /// <summary>
        /// Repeat defaults to once.
        /// </summary>
        private bool repeatSettingOne = true;
        private bool repeatSettingTwo = false;
        /// <summary>
        /// By default cards 1 and 2 are shown and card 3 is not.
        /// </summary>
        private bool card1Setting = true;
        private bool card2Setting = true;
        private bool card3Setting = false;
        /// <summary>
        /// Taken together with the Japanese and specified-order flags below, the defaults give card
        /// 1 English, card 2 Japanese and card 3 English, with no card in specified order.
        /// </summary>
        private bool card1SettingEnglish = true;
        private bool card2SettingEnglish = false;
        private bool card3SettingEnglish = true;
        private bool card1SettingJapanese = false;
        private bool card2SettingJapanese = true;
        private bool card3SettingJapanese = false;
        private bool card1SettingEngJpn = false;
        private bool card2SettingEngJpn = false;
        private bool card3SettingEngJpn = false;

        /// <summary>
        /// 問題文の言語設定　「英語」
        /// </summary>
        public bool LanguageSettingEng
        {
            get { return languageSettingEng; }
            // Setting one language flag does not clear the others; for example, setting
            // LanguageSettingJpn to true while LanguageSettingEng is still true leaves both true.
            set { languageSettingEng = value; }
        }
        /// <summary>
        /// 問題文の言語設定　「日本語」
        /// </summary>
        public bool LanguageSettingJpn
        {
            get { return languageSettingJpn; }
            set { languageSettingJpn = value; }
        }
        /// <summary>
        /// 問題文の言語設定　「英・日」
        /// </summary>
        public bool LanguageSettingEngJpn
        {
            get { return languageSettingEngJpn; }
            set { languageSettingEngJpn = value; }
        }

        /// <summary>
        /// 問題文の言語設定　「日・英」
        /// </summary>
        public bool LanguageSettingJpnEng
        {
            get { return languageSettingJpnEng; }
            set { languageSettingJpnEng = value; }
        }

        /// <summary>
        /// 問題文の言語設定　「指定順」
        /// </summary>
        public bool LanguageSettingCustom
        {
            get { return languageSettingCustom; }
            set { languageSettingCustom = value; }
        }
        /// <summary>
        /// 問題の順序設定　「テキスト順」
        /// </summary>
        public bool OrderSettingBook
        {
            get { return orderSettingBook; }
            // OrderSettingBook and OrderSettingRandom are separate fields, so direct assignment
            // can leave both true or both false.
            set { orderSettingBook = value; }
        }
        /// <summary>
        /// 問題の順序設定　「ランダム」
        /// </summary>
        public bool OrderSettingRandom
        {
            get { return orderSettingRandom; }
            set { orderSettingRandom = value; }
        }
        /// <summary>
        /// 問題の切り替え設定　「手動」
        /// </summary>
        public bool ChangeSettingManual
        {
            get { return changeSettingManual; }
            set { changeSettingManual = value; }
        }
        /// <summary>
        /// 問題の切り替え設定　「自動」
        /// </summary>
        public bool ChangeSettingAuto
        {
            get { return changeSettingAuto; }
            // ChangeSettingAuto starts true and ChangeSettingManual starts false; as with the
            // other groups, setting one does not update the other.
            set { changeSettingAuto = value; }
        }
        /// <summary>
        /// 問題の表示時間設定
        /// </summary>
        public int DisplayTimeSetting
        {
            get { return displayTimeSetting; }
            set { displayTimeSetting = value; }
        }
        /// <summary>
        /// 無音時間設定
        /// </summary>
        public int SilenceTimeSetting
        {
            get { return silenceTimeSetting; }
            set { silenceTimeSetting = value; }
        }
        /// <summary>
        /// 出題位置表示設定
        /// </summary>
        public bool MarkSetting
        {
            get { return markSetting; }
            set { markSetting = value; }
        }
        /// <summary>
        /// 読み仮名表示設定
        /// </summary>
        public bool KanaSetting
        {
            get { return kanaSetting; }
            set { kanaSetting = value; }
        }
        /// <summary>
        /// リピート音声設定　「１回」
        /// </summary>
        public bool RepeatSettingOne
        {
            get { return repeatSettingOne; }
            set { repeatSettingOne = value; }
        }
        /// <summary>
        /// リピート音声設定　「２回」
        /// </summary>
        public bool RepeatSettingTwo
        {
            get { return repeatSettingTwo; }
            set { repeatSettingTwo = value; }
        }
        /// <summary>
        /// カード表示設定
        /// </summary>
        public bool Card1Setting
        {
            get { return card1Setting; }
            // The three card show flags are independent, so all three can be turned off at once.
            set { card1Setting = value; }
        }
        /// <summary>
        /// カード２
        /// </summary>
        public bool Card2Setting
        {
            get { return card2Setting; }
            set { card2Setting = value; }
        }
        /// <summary>
        /// カード３
        /// </summary>
        public bool Card3Setting
        {
            get { return card3Setting; }
            set { card3Setting = value; }
        }
        /// <summary>
        /// カード１英語の時
        /// </summary>
        public bool Card1SettingEnglish
        {
            get { return card1SettingEnglish; }
            set { card1SettingEnglish = value; }
        }

        /// <summary>
        /// カード２英語の時
        /// </summary>
        public bool Card2SettingEnglish
        {
            get { return card2SettingEnglish; }
            set { card2SettingEnglish = value; }
        }
        /// <summary>
        /// カード３英語の時
        /// </summary>
        public bool Card3SettingEnglish
        {
            get { return card3SettingEnglish; }
            set { card3SettingEnglish = value; }
        }

        /// <summary>
        /// カード１日本語の時
        /// </summary>
        public bool ard1SettingJapanese
        {
            // Reads and writes card1SettingJapanese, the same field as Card1SettingJapanese, so a
            // change made through either property shows in both.
            get { return card1SettingJapanese; }
            set { card1SettingJapanese = value; }
        }
        /// <summary>
        /// カード１日本語の時
        /// </summary>
        public bool Card1SettingJapanese
        {
            get { return card1SettingJapanese; }
            set { card1SettingJapanese = value; }
        }

        /// <summary>
        /// カード２日本語の時
        /// </summary>
        public bool Card2SettingJapanese
        {
            get { return card2SettingJapanese; }
            set { card2SettingJapanese = value; }
        }
        /// <summary>
        /// カード３日本語の時
        /// </summary>
        public bool Card3SettingJapanese
        {
            get { return card3SettingJapanese; }
            set { card3SettingJapanese = value; }
        }

        /// <summary>
        /// カード１言語設定　指定順
        /// </summary>
        public bool Card1SettingEngJpn
        {
            // The per-card specified-order flags are separate from LanguageSettingCustom, and
            // changing one does not touch the other.
            get { return card1SettingEngJpn; }
            set { card1SettingEngJpn = value; }
        }
        /// <summary>
        /// カード２言語設定　指定順
        /// </summary>
        public bool Card2SettingEngJpn
        {
            get { return card2SettingEngJpn; }
            set { card2SettingEngJpn = value; }
        }
        /// <summary>
        /// カード３言語設定　指定順
        /// </summary>
        public bool Card3SettingEngJpn
        {
            get { return card3SettingEngJpn; }
            set { card3SettingEngJpn = value; }
        }

        /// <summary>
        /// コード47063　無音判定
        /// 無音音声の判定有無
        /// </summary>
        public bool Card1SettingMute { get { return card1SettingMute; } set { card1SettingMute = value; } }
        public bool Card2SettingMute { get { return card2SettingMute; } set { card2SettingMute = value; } }
        public bool Card3SettingMute { get { return card3SettingMute; } set { card3SettingMute = value; } }

        /// <summary>
        /// All three mute flags default to true; declaring these fields after the properties that
        /// use them is valid in C#.
        /// </summary>
        private bool card1SettingMute=true;
        private bool card2SettingMute=true;
        private bool card3SettingMute=true;
        #endregion
    }
}
