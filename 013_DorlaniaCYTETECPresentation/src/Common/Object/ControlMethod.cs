/*
 * Builds a modal-style settings window for the drawing tool picked by a mode string, wraps a
 * mode-specific settings page in it, and disables the caller's menu while it is open. One overload
 * serves Flash-based owner windows and the other serves Html5ContentViewWindow. Both return null
 * for an unrecognised mode, so callers must check the result. Nothing in these methods turns the
 * menu back on; that takes a later ChangeEnableMenu call with isEnalble set to true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Dorlania.CYTETEC.Common.FlashLoader;

namespace Dorlania.CYTETEC.Presentation.Common.Object
{
    /// <summary>
    /// ツール生成処理。
    /// SettingWindow作成,ControlのEnableプロパティ変更を行なう。
    /// Setting画面からWindowボタン、HTMLWindowボタンを制限。
    /// </summary>
    public static class ControlMethod
    {
        /// <summary>
        /// SettingWindow作成。
        /// </summary>
        /// <param name="mode">ツールモード</param>
        /// <param name="ownerWindow">親ウィンドウ</param>
        /// <param name="uCFlashControl">制御FlashControl</param>
        /// <param name="menuPanel">元メニューStackPanel</param>
        /// <param name="title">ツールタイトル名（Jpeg,Pngスタンプ、テキストスタンプのみ使用する）</param>
        /// <returns></returns>
        public static SettingWindow CreateSettingWindow(string mode, Window ownerWindow, UCFlashControl uCFlashControl, StackPanel menuPanel, string title = "")
        {
            // The page stays null only when StampMode is requested and the owner is not a
            // PresenTemplateWindow; the check after the switch catches that case.
            SettingPage settingPage = null;
            switch (mode)
            {
                case "PenMode":
                    settingPage = new SettingPenPage(uCFlashControl, title);
                    break;
                case "MarkerMode":
                    settingPage = new SettingMarkerPage(uCFlashControl, title);
                    break;
                case "EraserMode":
                    settingPage = new SettingEraserPage(uCFlashControl, title);
                    break;
                case "StationeryMode":
                    settingPage = new SettingRulerPage(uCFlashControl, title);
                    break;
                case "BlindMode":
                    settingPage = new SettingBlindPage(uCFlashControl, title);
                    break;
                case "StampMode":
                    // The stamp page needs the owner's BookSettingData, which only a
                    // PresenTemplateWindow supplies.
                    PresenTemplateWindow window = ownerWindow as PresenTemplateWindow;
                    if (window != null)
                    {
                        settingPage = new SettingStampPage(uCFlashControl, window.BookSettingData, title);
                    }
                    break;
                default:
                    return null;
            }
            // Returning here comes before ChangeEnableMenu, so a failed creation leaves the menu
            // enabled.
            if (settingPage == null)
            {
                return null;
            }
            // For HTML content owners the page is given the owner's browser control, presumably so
            // its settings can act on that page.
            if (ownerWindow is HTMLContentsWindow)
            {
                settingPage.webBrowser = (ownerWindow as HTMLContentsWindow).webBrowser;
            }

            // The menu is disabled only once a window actually exists, so the caller gets either a
            // window with the menu locked or null with the menu untouched.
            SettingWindow settingWindow = new SettingWindow(settingPage);
            settingWindow.Owner = ownerWindow;
            ControlMethod.ChangeEnableMenu(false, false, menuPanel);
            return settingWindow;
        }

        public static SettingWindow CreateSettingWindow(string mode, Html5ContentViewWindow ownerWindow, string MenuTitle = "")
        {
            SettingPage settingPage = null;
            // A null or empty MenuTitle falls back to the owner's own menuTitle, so calling with
            // "" shows the owner's title.
            string menuTitle = string.IsNullOrEmpty(MenuTitle) ? ownerWindow.menuTitle : MenuTitle;
            // This overload has no StationeryMode or StampMode case, so those modes return null
            // here.
            switch (mode)
            {
                case "PenMode":
                    settingPage = new SettingHtml5PenPage(ownerWindow, menuTitle);
                    break;
                case "MarkerMode":
                    settingPage = new SettingHtml5MarkerPage(ownerWindow, menuTitle);
                    break;
                case "EraserMode":
                    settingPage = new SettingHtml5EraserPage(ownerWindow, menuTitle);
                    break;
                case "BlindMode":
                    settingPage = new SettingHtml5BlindPage(ownerWindow, menuTitle);
                    break;
                default:
                    return null;
            }
            if (settingPage == null)
            {
                return null;
            }

            SettingWindow settingWindow = new SettingWindow(settingPage);
            settingWindow.Owner = ownerWindow;
            // Besides the submenu panel, the capture toolbar buttons are disabled so capture
            // actions cannot start while settings are open.
            ControlMethod.ChangeEnableMenu(false, false, ownerWindow.UCSubHtml5MenuItem.stackpanelMenuPanel);

            ControlMethod.ChangeEnableStatus(false, ownerWindow.UCCaptureItem.buttonFrameSet, ownerWindow.UCCaptureItem.buttonScreenCaptureList, ownerWindow.UCCaptureItem.buttonRecommend, ownerWindow.UCCaptureItem.buttonSlideMenuHide);

            return settingWindow;
        }

        /// <summary>
        /// ControlのEnableプロパティ変更を行なう。
        /// SettingWindow表示時にMenu機能を制限する。
        /// </summary>
        /// <param name="allMenu">すべてのMenuを閉じる場合True</param>
        /// <param name="isEnalble">すべてのMenuを開く場合True</param>
        /// <param name="menuPanel">元メニューStackPanel</param>
        /// <param name="targetSettingWindow">メニュー制限するSettingWindow allMenu true時のみ使用、指定がない場合はmenuPanelを変更する</param>
        public static void ChangeEnableMenu(bool allMenu, bool isEnalble, StackPanel menuPanel, SettingWindow targetSettingWindow = null)
        {
            // With allMenu true and a target window, only that window changes and menuPanel is
            // left as it is. With allMenu false, the target is ignored and menuPanel always
            // changes. For example, (false, false, panel, win) still disables the panel.
            if (allMenu)
            {
                if (targetSettingWindow == null)
                {
                    menuPanel.IsEnabled = isEnalble;
                }
                else
                {
                    targetSettingWindow.IsEnabled = isEnalble;
                }
            }
            else
            {
                menuPanel.IsEnabled = isEnalble;
            }
        }

        /// <summary>
        /// ボタンのEnableプロパティを変更する。
        /// </summary>
        /// <param name="IsEnable">変更するステータス</param>
        /// <param name="Buttons">変更するボタン</param>
        public static void ChangeEnableStatus(bool IsEnable, params Button[] Buttons)
        {
            // Null entries in the list are skipped. Calling with no buttons passes an empty array,
            // so nothing changes.
            foreach (Button button in Buttons)
            {
                if (button != null)
                {
                    button.IsEnabled = IsEnable;
                }
            }
        }
    }
}
