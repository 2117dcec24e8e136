/*
 * Turns the flash-card settings radio buttons into changes on this control and on the shared
 * flash-card window. The language buttons enable or disable the mark and kana check boxes, and the
 * advance-mode buttons enable or disable the timing combo boxes and their labels. The advance-mode
 * and order buttons also pass a label to the static FlashCardWindow instance when it exists.
 * createCard wraps any object in a content presenter bound to it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Dorlania.CYTETEC;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCFlashCardSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class UCFlashCardSetting : UserControl
    {
        public UCFlashCardSetting()
        {
            // Loads the XAML layout, which creates the named controls that the handlers below
            // enable and disable.
            InitializeComponent();
        }
        #region "ラジオボタン操作"

        /// <summary>
        /// 英語にチェックがあった場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton_Eng_Checked(object sender, RoutedEventArgs e)
        {
            // English, English plus Japanese, Japanese plus English and custom all enable both
            // check boxes, so only the Japanese choice locks them.
            CheckBox_Mark.IsEnabled = true;
            CheckBox_Kana.IsEnabled = true;
        }

        /// <summary>
        /// 日本語にチェックがあった場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton_Jpn_Checked(object sender, RoutedEventArgs e)
        {
            // Both check boxes stay disabled until one of the other language buttons is checked;
            // their checked state is left unchanged.
            CheckBox_Mark.IsEnabled = false;
            CheckBox_Kana.IsEnabled = false;
        }

        /// <summary>
        /// 英語＋日本語にチェックがあった場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton_EngJpn_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox_Mark.IsEnabled = true;
            CheckBox_Kana.IsEnabled = true;
        }

        /// <summary>
        /// 日本語＋英語にチェックがあった場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton_JpnEng_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox_Mark.IsEnabled = true;
            CheckBox_Kana.IsEnabled = true;
        }

        /// <summary>
        /// カード生成
        /// </summary>
        /// <param name="contentObject"></param>
        /// <returns></returns>
        private ContentPresenter createCard(Object contentObject)
        {
            // The binding has a Source but no Path, so the presenter's content is the object
            // itself; for example, passing a string shows that string. OneWay means that changes
            // on the control never write back to the object.
            ContentPresenter cardContentPresenter = new ContentPresenter();

            // Bindingインスタンス生成
            Binding binding = new Binding();

            // ソース指定
            binding.Source = contentObject;

            // モード指定
            binding.Mode = BindingMode.OneWay;

            // コンテンツにバインド
            cardContentPresenter.SetBinding(ContentControl.ContentProperty, binding);

            // 値を返す
            return cardContentPresenter;
        }

        /// <summary>
        /// ユーザー指定にチェックがあった場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton_Custom_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox_Mark.IsEnabled = true;
            CheckBox_Kana.IsEnabled = true;
        }
        #endregion

        /// <summary>
        /// 手動にチェックがあった場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_Manual_Checked(object sender, RoutedEventArgs e)
        {
            // The window is reached through a static property, so a null instance skips only the
            // window update; the local controls below still change.
            if (FlashCardWindow.FlashCardWindowInstance != null)
            {
                FlashCardWindow.FlashCardWindowInstance.setChangeText = "手動";
            }

            // Manual advance uses no timers, so the display and silence time selectors and their
            // labels are greyed out.
            ComboBox_DisplayTime.IsEnabled = false;
            textBlock_Time_1.IsEnabled = false;
            ComboBox_SilenceTime.IsEnabled = false;
            textBlock_Time_2.IsEnabled = false;
        }

        /// <summary>
        /// 自動にチェックがあった場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_Auto_Checked(object sender, RoutedEventArgs e)
        {
            if (FlashCardWindow.FlashCardWindowInstance != null)
            {
                FlashCardWindow.FlashCardWindowInstance.setChangeText = "自動";
            }
            // Automatic advance re-enables the same four controls that manual mode turned off, so
            // switching between the two modes always restores them.
            ComboBox_DisplayTime.IsEnabled = true;
            textBlock_Time_1.IsEnabled = true;
            ComboBox_SilenceTime.IsEnabled = true;
            textBlock_Time_2.IsEnabled = true;
        }

        /// <summary>
        /// 教科書順にチェックがあった場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_Book_Checked(object sender, RoutedEventArgs e)
        {
            // The same null guard applies; the order label reaches the window only when an
            // instance is set.
            if (FlashCardWindow.FlashCardWindowInstance != null)
            {
                FlashCardWindow.FlashCardWindowInstance.setPlayText = "教科書順";
            }
        }

        /// <summary>
        /// ランダムにチェックがあった場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_Random_Checked(object sender, RoutedEventArgs e)
        {
            // Uses the same setter as the textbook-order handler, so whichever order button was
            // checked last decides the window's label.
            if (FlashCardWindow.FlashCardWindowInstance != null)
            {
                FlashCardWindow.FlashCardWindowInstance.setPlayText = "ランダム";
            }
        }
    }
}
