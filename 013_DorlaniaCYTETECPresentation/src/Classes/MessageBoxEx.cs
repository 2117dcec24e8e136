/*
 * Shows the custom MessageBoxWindow modally with replaceable button captions and returns the
 * button the user chose. The dialog's owner is the caller's window if that window already has a
 * native handle; otherwise the dialog is centered on the screen. FixedPhrase holds confirmation
 * texts that are shared between callers.
 */
namespace Dorlania.CYTETEC.Presentation.Classes
{
	using System;
	using System.Windows;
	using System.Windows.Interop;

	/// <summary>
	/// プレゼンテーション用のメッセージボックス(MessageBoxWindow を表示する)
	/// </summary>
	public static class MessageBoxEx
	{
		/// <summary>
		/// 定型文
		/// </summary>
		public struct FixedPhrase
		{
			/// <summary>
			/// 全消去の確認
			/// </summary>
			public const String AllEraseAgreement = "書き込みをすべて消去します。\n\nよろしいですか？";
			/// <summary>
			/// ブラインドの全消去の確認
			/// </summary>
			public const String BlindEraseAgreement = "ブラインドをすべて消去します。\n\nよろしいですか？";
		}

		/// <summary>
		/// メッセージボックスを表示し、押されたボタンを返す
		/// </summary>
		/// <remarks>
		/// 5つのボタンテキストは順に OK・はい・いいえ・キャンセル・追加ボタンの文字列になる。
		/// </remarks>
		public static MessageBoxResult Show(Window owner,
			String messageBoxText,
			MessageBoxButton button = MessageBoxButton.OK,
			MessageBoxImage icon = MessageBoxImage.None,
			MessageBoxResult defaultResult = MessageBoxResult.Cancel,
			String cancelButtonText = MessageBoxWindow.DefaultButtonText.Ok,
			String yesButtonText = MessageBoxWindow.DefaultButtonText.Yes,
			String noButtonText = MessageBoxWindow.DefaultButtonText.No,
			String allButtonText = MessageBoxWindow.DefaultButtonText.Cancel,
			String yestoallButtonText = "")
		{
			// The captions are passed by position, so their order, not the parameter names,
			// decides which button each one labels, as the remarks list.
			MessageBoxWindow window = new MessageBoxWindow(messageBoxText, button, icon, defaultResult,
				cancelButtonText, yesButtonText, noButtonText, allButtonText, yestoallButtonText);
			// Owner に指定できるのは一度表示されたウィンドウだけ
			if (owner != null && new WindowInteropHelper(owner).Handle != IntPtr.Zero)
			{
				window.Owner = owner;
			}
			else
			{
				// With no usable owner, the dialog is centered on the screen.
				window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			}
			window.ShowDialog();

			// AnswerButton is read only after ShowDialog has returned, so it holds the user's
			// final choice.
			return window.AnswerButton;
		}
	}
}
