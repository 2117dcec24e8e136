/*
 * Code-behind for the text viewer options panel. The constructor sets the range and tick marks of
 * each slider. On Loaded, the panel shows the English or Japanese grid according to
 * InitializePresentation.StartType and copies the global text settings into the sliders and the
 * color list. ClearSetting can be called again later to put the controls back to the stored global
 * values.
 */
using System.Windows;
using System.Windows.Controls;
using Dorlania.CYTETEC.Presentation;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// テキストビューア用のオプションユーザコントロールクラス
    /// </summary>
    public partial class UCTextViewOption : UserControl
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UCTextViewOption()
        {
            InitializeComponent();
            // The ranges must be set before ClearSetting assigns values, because a Slider clamps
            // Value to its Minimum and Maximum. The constructor runs before Loaded, which keeps
            // that order.
            this.setControlInfo();
        }
        #endregion

        /// <summary>
        /// UserControl Loadedイベント
        /// 起動タイプに応じたグリッドを表示し、設定状態をコントロールに反映する
        /// ユーザコントロールが最初にひらかれる際に呼ばれるイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Any other StartType leaves both grids at their XAML visibility.
            switch (InitializePresentation.StartType)
            {
                case ConstMembers.StartType.English:
                    gridEnglish.Visibility = Visibility.Visible;
                    break;
                case ConstMembers.StartType.Japanese:
                    gridJapanese.Visibility = Visibility.Visible;
                    break;
            }
            this.ClearSetting();
        }

        /// <summary>
        /// InitializePresentationから設定状態を取得してコントロールに反映する。
        /// </summary>
        public void ClearSetting()
        {
            sliderFontSizeE.Value = InitializePresentation.GlobalTextSize;
            slideLeadingE.Value = InitializePresentation.GlobalTextLeading;

            sliderFontSizeJ.Value = InitializePresentation.GlobalVerticalTextSize;
            slideLeadingJ.Value = InitializePresentation.GlobalVerticalTextLeading;
            sliderFontSizeJk.Value = InitializePresentation.GlobalKanbunTextSize;
            foreach (ListBoxItem item in listBoxColor.Items)
            {
                // Items are matched by their Tag string against GlobalSelectedColor; the first
                // match is selected and the loop stops.
                if (item.Tag.ToString() == InitializePresentation.GlobalSelectedColor)
                {
                    item.IsSelected = true;
                    break;
                }
            }
            // If no Tag matched, for example when GlobalSelectedColor is null, the list falls back
            // to its first entry.
            if (listBoxColor.SelectedIndex < 0)
            {
                listBoxColor.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// スライダーを初期設定する。
        /// </summary>
        private void setControlInfo()
        {
            sliderFontSizeE.Minimum = 35;
            sliderFontSizeE.Maximum = 70
                ;
            System.Windows.Media.DoubleCollection fontSizeList = new System.Windows.Media.DoubleCollection();
            // English font size ticks every 5 from 35 to 70: 35, 40, and so on up to 70, eight
            // ticks in all.
            for (int tick = 35; tick <= 70; tick += 5)
            {
                fontSizeList.Add(tick);
            }
            sliderFontSizeE.Ticks = fontSizeList;

            slideLeadingE.Minimum = 2;
            slideLeadingE.Maximum = 23;
            System.Windows.Media.DoubleCollection leadingList = new System.Windows.Media.DoubleCollection();
            // Steps of 3 from 2 give 2, 5, 8, 11, 14, 17, 20, 23, so the last tick lands exactly
            // on Maximum.
            for (double leadingTick = 2; leadingTick <= 23; leadingTick += 3)
            {
                leadingList.Add(leadingTick);
            }
            slideLeadingE.Ticks = leadingList;

            sliderFontSizeJ.Minimum = 35;
            sliderFontSizeJ.Maximum = 70
                ;
            fontSizeList = new System.Windows.Media.DoubleCollection();
            for (int tick = 35; tick <= 70; tick += 5)
            {
                fontSizeList.Add(tick);
            }
            sliderFontSizeJ.Ticks = fontSizeList;

            slideLeadingJ.Minimum = 5;
            slideLeadingJ.Maximum = 47;
            leadingList = new System.Windows.Media.DoubleCollection();
            // Steps of 6 from 5 give 5, 11, 17, 23, 29, 35, 41, 47, again ending on Maximum.
            for (double leadingTick = 5; leadingTick <= 47; leadingTick += 6)
            {
                leadingList.Add(leadingTick);
            }
            slideLeadingJ.Ticks = leadingList;

            // The Kanbun size slider has only three positions: 0, 1 and 2.
            sliderFontSizeJk.Minimum = 0;
            sliderFontSizeJk.Maximum = 2;

            fontSizeList = new System.Windows.Media.DoubleCollection();
            for (int tick = 0; tick <= 2; tick++)
            {
                fontSizeList.Add(tick);
            }
            sliderFontSizeJk.Ticks = fontSizeList;
        }
    }
}
