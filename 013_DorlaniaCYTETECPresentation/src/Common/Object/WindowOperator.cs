/*
 * Closes groups of windows and reports a three-state result. True means every targeted window
 * closed, false means a window was still present after its Close call, and null means no owner was
 * given or, in the second method, Close threw. CloseChildWindows first closes the owned windows
 * that need saving, checking after each one that it actually went away. It then closes the
 * remaining owned windows whose types are not excluded. CloseOpenOwnerWindows does the same
 * presence check over every application window whose OpenOwner is the given window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using Dorlania.CYTETEC.Presentation.Common.Object;

namespace Dorlania.CYTETEC.Presentation.Common.Object
{
    public class WindowOperator
    {
        /// <summary>
        /// 引数ウィンドウに紐付く、子ウィンドウの閉じる動作
        /// </summary>
        public static Boolean? CloseChildWindows(PresenTemplateWindow ownerWindow, params Type[] ignoreType)
        {
            if (ownerWindow != null)
            {
                // Save-requiring windows are closed first so that a refusal can stop the whole
                // operation before any other child is closed.
                var closableWindows = from target in ownerWindow.OwnedWindows.OfType<PresenTemplateWindow>()
                                      where target.CheckSaveWindow()
                                      select target;

                foreach (var wnd in closableWindows)
                {
                    wnd.Close();
                    // Closeメソッドが呼ばれず、ウインドウがまだ存在すれば、ユーザが保存しないで終了を選択したことを意味する。
                    if (ownerWindow.OwnedWindows.OfType<Window>().Where(target => (target.Equals(wnd))).Count() > 0)
                    {
                        // Returning here leaves the remaining save-requiring windows and all other
                        // owned windows open.
                        return false;
                    }
                }

                IEnumerable<Window> leftWindows;

                // With no ignore types every owned window is closed; with some, windows of exactly
                // those types stay open.
                if (ignoreType.Length > 0)
                {
                    leftWindows = from target in ownerWindow.OwnedWindows.OfType<Window>()
                                  where target.CheckIgnoreWindow(ignoreType)
                                  select target;

                }
                else
                {

                    leftWindows = ownerWindow.OwnedWindows.OfType<Window>();

                }

                foreach (Window w in leftWindows)
                {
                    // Keeps the loop from closing the owner itself should it appear among the
                    // owned windows.
                    if (w != ownerWindow)
                    {
                        w.Close();
                    }
                }
                return true;
            }
            return null;
        }

        public static Boolean? CloseOpenOwnerWindows(Window ownerWindow)
        {
            if (ownerWindow != null)
            {
                // Searches all application windows rather than OwnedWindows, so it reaches windows
                // linked only through OpenOwner.
                var closableWindows = from target in Application.Current.Windows.OfType<PresenTemplateWindow>()
                                      where target.CheckOpenOwner(ownerWindow)
                                      select target;

                foreach (var wnd in closableWindows)
                {
                    try
                    {
                        wnd.Close();
                    }
                    catch
                    {
                        // An exception from Close is reported as null, the same value as a null
                        // owner, so callers cannot tell the two cases apart.
                        return null;
                    }

                    // Closeメソッドが呼ばれず、ウインドウがまだ存在すれば、ユーザが保存しないで終了を選択したことを意味する。
                    if (Application.Current.Windows.OfType<Window>().Where(target => (target.Equals(wnd))).Count() > 0)
                    {
                        return false;
                    }
                }
                return true;
            }

            return null;
        }



    }
}
