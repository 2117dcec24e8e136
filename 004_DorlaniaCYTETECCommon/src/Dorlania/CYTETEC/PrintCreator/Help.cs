using System;
using System.Windows.Forms;

namespace Dorlania.CYTETEC.PrintCreator
{
	/// <summary>
	/// Opens the help file at a topic. The print-creator dialogs (005, 012) pass their topic ids
	/// as four-digit strings ("0800" ...), the same way the licence tool opens its help.
	/// </summary>
	public static class Help
	{
		/// <summary>
		/// The compiled help file beside the program.
		/// </summary>
		public static string HelpFilePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "help.chm");

		public static void ShowHelp(string id)
		{
			System.Windows.Forms.Help.ShowHelp(null, HelpFilePath, HelpNavigator.TopicId, id);
		}
	}
}
