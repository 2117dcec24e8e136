/*
 * Shows at most one stopwatch window per owning presentation window. If one already exists among
 * the owner's owned windows, it is restored from minimized and activated. Otherwise a new one is
 * built from the caller's book settings and shown. A null caller does nothing.
 */
namespace Dorlania.CYTETEC.Presentation.Classes
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Interop;
	using System.Windows.Media.Effects;
	using System.Windows.Media.Animation;
	using System.Windows.Markup;
	using System.Windows.Threading;
	using Dorlania.CYTETEC.Common.FlashLoader;

	public static class GlobalMethod
	{
		public static void ShorStopWatchWindow(PresenTemplateWindow ownerWindow)
		{
			Window targetOwner = null;
			if(ownerWindow != null)
			{
				targetOwner = ownerWindow;
				// A PresenWindow with no owner is used as is; any other window is replaced by its
				// owner, but only when that owner is a PresenWindow, and only one level up.
				if(!(targetOwner is PresenWindow) || targetOwner.Owner != null)
				{
					if(targetOwner.Owner is PresenWindow)
					{
						targetOwner = targetOwner.Owner;
					}
				}
			}
			if(targetOwner != null)
			{
				foreach(var window in targetOwner.OwnedWindows)
				{
					if(window is StopWatchWindow)
					{
						StopWatchWindow targetWindow = window as StopWatchWindow;
						if(targetWindow.WindowState == WindowState.Minimized)
						{
							targetWindow.WindowState = WindowState.Normal;
						}
						targetWindow.Activate();
						return;
					}
				}
			}
			else
			{
				return;
			}
			StopWatchWindow stopWatchWindow = new StopWatchWindow(ownerWindow.BookSettingData);
			stopWatchWindow.Owner = targetOwner;
			stopWatchWindow.Show();
		}
	}
}
