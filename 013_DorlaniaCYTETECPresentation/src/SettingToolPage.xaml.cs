/*
 * A SettingPage subclass whose constructor only loads the components defined in its XAML through
 * InitializeComponent.
 */
using Dorlania.CYTETEC.Common.FlashLoader;
using System.Windows;
using System.Windows.Controls;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// SettingToolPage.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingToolPage : SettingPage
    {
        public SettingToolPage(UCFlashControl flashControl, string title = "")
        {
            InitializeComponent();
        }
    }
}
