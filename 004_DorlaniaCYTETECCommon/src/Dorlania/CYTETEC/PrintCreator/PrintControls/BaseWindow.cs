using System.Windows;
using System.Windows.Media;

namespace Dorlania.CYTETEC.PrintCreator.PrintControls
{
	/// <summary>
	/// 印刷作成ダイアログのウィンドウ基底クラス
	/// </summary>
	public class BaseWindow : Window
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BaseWindow()
		{
			this.Initialized += WindowBase_Initialized;
		}

		/// <summary>
		/// ウィンドウインスタンスを初期化した時に実行
		/// </summary>
		private void WindowBase_Initialized(object sender, System.EventArgs e)
		{
			ShowInTaskbar = false;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			setDefaultStyle();
		}

		/// <summary>
		/// デフォルトのスタイルを設定する
		/// </summary>
		protected virtual void setDefaultStyle()
		{
			FontFamily = new FontFamily("MS UI Gothic");
			Background = Brushes.AliceBlue;
			SetValue(TextOptions.TextFormattingModeProperty, TextFormattingMode.Display);
			SetValue(TextOptions.TextRenderingModeProperty, TextRenderingMode.ClearType);
		}
	}
}
