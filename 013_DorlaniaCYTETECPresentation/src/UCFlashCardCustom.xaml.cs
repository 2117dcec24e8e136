/*
 * Flash-card settings panel where the card 2 and card 3 check boxes turn on their card-type
 * sub-controls. Card 3 depends on card 2: unchecking card 2 also clears and disables card 3. Every
 * change, and every time the panel becomes visible, raises SettingChanged with null sender and
 * arguments. On becoming visible it first re-applies the same enable rules from the current check
 * states.
 */
using System.Windows;
using System.Windows.Controls;


namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// UCFlashCardCustom.xaml の相互作用ロジック
    /// </summary>
    public partial class UCFlashCardCustom : UserControl
    {
        /// <summary>
        /// 設定が変更されたときに発生するイベント。
        /// </summary>
        public RoutedEventHandler SettingChanged;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UCFlashCardCustom()
        {
            this.InitializeComponent();
        }

        private void checkBox_Card2_Checked(object sender, RoutedEventArgs e)
        {
            this.ucFlashCardCustomCardType2.IsEnabled = true;
            this.checkBox_Card3.IsEnabled = true;
            if (this.SettingChanged != null)
            {
                this.SettingChanged(null, null);
            }

            // Stops the bubbling Checked event here, so parent controls do not also handle it.
            e.Handled = true;
        }

        private void checkBox_Card2_Unchecked(object sender, RoutedEventArgs e)
        {
            this.ucFlashCardCustomCardType2.IsEnabled = false;
            // If card 3 was checked, this raises its Unchecked event too, so SettingChanged can be
            // raised twice for one click.
            this.checkBox_Card3.IsChecked = false;
            this.checkBox_Card3.IsEnabled = false;
            if (this.SettingChanged != null)
            {
                this.SettingChanged(null, null);
            }

            e.Handled = true;
        }

        private void checkBox_Card3_Checked(object sender, RoutedEventArgs e)
        {
            this.ucFlashCardCustomCardType3.IsEnabled = true;
            if (this.SettingChanged != null)
            {
                this.SettingChanged(null, null);
            }

            e.Handled = true;
        }

        private void checkBox_Card3_Unchecked(object sender, RoutedEventArgs e)
        {
            this.ucFlashCardCustomCardType3.IsEnabled = false;
            if (this.SettingChanged != null)
            {
                this.SettingChanged(null, null);
            }

            e.Handled = true;
        }

        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // IsVisibleChanged also fires when the panel is hidden. Only the Visible case
            // re-syncs.
            if (this.Visibility == Visibility.Visible)
            {
                if (this.checkBox_Card2.IsChecked == true)
                {
                    this.ucFlashCardCustomCardType2.IsEnabled = true;
                    this.checkBox_Card3.IsEnabled = true;
                }
                else
                {
                    this.ucFlashCardCustomCardType2.IsEnabled = false;
                    this.checkBox_Card3.IsChecked = false;
                    this.checkBox_Card3.IsEnabled = false;
                }

                // This check runs after card 3 may have been cleared above. So card type 3 stays
                // disabled whenever card 2 is off.
                if (this.checkBox_Card3.IsChecked == true)
                {
                    this.ucFlashCardCustomCardType3.IsEnabled = true;
                }
                else
                {
                    this.ucFlashCardCustomCardType3.IsEnabled = false;
                }

                if (this.SettingChanged != null)
                {
                    this.SettingChanged(null, null);
                }
            }
        }
    }
}
