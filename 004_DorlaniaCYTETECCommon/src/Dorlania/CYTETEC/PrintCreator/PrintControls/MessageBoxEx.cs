using System.Windows;

namespace Dorlania.CYTETEC.PrintCreator.PrintControls
{
	/// <summary>
	/// 印刷作成ダイアログのメッセージボックス
	/// </summary>
	public static class MessageBoxEx
	{
		public static MessageBoxResult Show(string messageBoxText)
		{
			return Show(messageBoxText, MessageBoxButton.OK, MessageBoxImage.None);
		}

		public static MessageBoxResult Show(string messageBoxText, MessageBoxButton button, MessageBoxImage icon)
		{
			return MessageBox.Show(messageBoxText, string.Empty, button, icon);
		}
	}
}
