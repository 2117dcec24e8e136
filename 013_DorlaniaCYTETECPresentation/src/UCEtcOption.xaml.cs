/*
 * Backs an option panel. The constructor snapshots five InitializePresentation flags into
 * properties with private setters, and nothing in this class changes those properties afterwards.
 * The Loaded handler then copies the current settings onto the check boxes and the menu-position
 * radio button. Clicking the GPU rendering box only shows a notice, and no setting is written
 * here.
 */
using System.Windows;
using System.Windows.Controls;
using Dorlania.CYTETEC.Presentation.Classes;

namespace Dorlania.CYTETEC.Presentation
{
	/// <summary>
	/// UCEtcOption.xaml の相互作用ロジック
	/// </summary>
	public partial class UCEtcOption : UserControl
	{
        /// <summary>
        /// スケンブラインド読み上げならtrue
        /// </summary>
        public bool DorlaniaBlindLoadSetting { get; private set; }

        /// <summary>
        /// Like the other snapshot properties, this holds the value from construction time, not the
        /// check box's later state.
        /// </summary>
        public bool GlobalColorMode { get; private set; }

        public bool IsToolTipHiddenSetting { get; private set; }

        public bool IsBottomSlideMenuOpen { get; private set; }

        public bool IsGPURendering { get; private set; }

        public UCEtcOption()
		{
			this.InitializeComponent();

            DorlaniaBlindLoadSetting = InitializePresentation.DorlaniaBlind;
            GlobalColorMode = InitializePresentation.GlobalColorMode;
            IsToolTipHiddenSetting = InitializePresentation.IsToolTipHidden;
            IsBottomSlideMenuOpen = InitializePresentation.IsBottomSlideMenuOpen;
            IsGPURendering = InitializePresentation.IsGPURendering;

            // The bottom slide menu option is collapsed in the markup and shown only when the
            // presentation starts in presentation mode, not from a link.
            if (InitializePresentation.StartMode == ConstMembers.StartMode.PresentationMode)
            {
                this.checkBoxBottomSlideMenuOpen.Visibility = Visibility.Visible;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // スケンブラインドか
            if (!InitializePresentation.DorlaniaBlind)
            {
                // The box is only cleared when the setting is off. When the setting is on, the box
                // keeps whatever state it already has, which is the same pattern used for the
                // bottom slide menu and GPU rendering boxes below.
                this.checkBoxDorlaniaBlind.IsChecked = false;
            }

            // メニューバーの位置 （右のとき）

            if (InitializePresentation.MenuBarPosition == "Right")
            {
                // Only the exact string Right selects the right radio button. Any other value,
                // including null, leaves the radio buttons as they are.
                this.radioButtonMenuRight.IsChecked = true;
            }

            // クラス単位表示

            if (InitializePresentation.VisibleClassWindow)
            {
                // This box and the color, tooltip and mouse boxes below are only ever checked
                // here, never cleared when their setting is off.
                this.checkBoxVisibleClass.IsChecked = true;
            }

            // 色覚モード

            if (InitializePresentation.GlobalColorMode)
            {
                this.checkBoxColor.IsChecked = true;
            }

            // ツールチップの表示

            if (InitializePresentation.IsToolTipHidden)
            {
                this.checkBoxToolTip.IsChecked = true;
            }

            // マウスカーソルの非表示

            if (InitializePresentation.IsMouseCursorHidden)
            {
                this.checkBoxMouseOff.IsChecked = true;
            }
            
            // 下部キーパッドメニューの起動

            if (!InitializePresentation.IsBottomSlideMenuOpen)
            {
                this.checkBoxBottomSlideMenuOpen.IsChecked = false;
            }

            // GPUレンダリングの設定

            if (!InitializePresentation.IsGPURendering)
            {
                this.checkBoxGPURendering.IsChecked = false;
            }
        }

        private void checkBoxGPURendering_Click(object sender, RoutedEventArgs e)
        {
            // Shown on every click, whether the box is being checked or unchecked.
            MessageBoxEx.Show(null, "「GPUレンダリングを有効にする」の設定は、\nプレゼンテーションシステムの再起動後に反映されます。");
        }

	}
}
