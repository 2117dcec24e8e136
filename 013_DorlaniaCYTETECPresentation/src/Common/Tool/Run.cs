/*
 * Carries out toolbar commands (visual toggle, zoom, select, grab, note ruling and setting popups)
 * on the displayed material. Each command goes to the Flash control when one was given, and
 * otherwise to the WebBrowser through JavaScript calls. If the Flash control reports an error, the
 * command returns before changing any state. IsGrabMode records whether the last mode command was
 * Grab, and the menu control's icons are kept in step with the visual state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Dorlania.CYTETEC.Presentation.Common.Media;
using Dorlania.CYTETEC.Common.FlashLoader;
using Dorlania.CYTETEC.Presentation.Classes;
using System.IO;
using Dorlania.CYTETEC.Presentation.Common.Object;

namespace Dorlania.CYTETEC.Presentation.Common.Tool
{
    public class Run
    {
        private Window ownerWindow;
        private UCFlashControl flashControl;
        private UCMenuControl menuControl;
        private WebBrowser webBrowser;
        
        /// <summary>
        /// Only Grab sets this to true. The zoom, select and setting commands clear it, while
        /// Visual and Kind leave it unchanged.
        /// </summary>
        public bool IsGrabMode;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Run(Window ownerWindow, UCFlashControl flashControl, UCMenuControl menuControl, WebBrowser webBrowser = null)
        {
            // The browser is optional. With neither a Flash control nor a browser, commands still
            // update the menu icon and IsGrabMode but change no content.
            this.ownerWindow = ownerWindow;
            this.flashControl = flashControl;
            this.menuControl = menuControl;
            this.webBrowser = webBrowser;
        }

        /// <summary>
        /// ビジュアル表示/非表示
        /// </summary>
        public void Visual()
        {
            //Flash制御
            if (flashControl != null)
            {
                // On a Flash error the method returns before updating the icon.
                if (flashControl.GetFlashError())
                {
                    return;
                }
                // The negation of the menu's current state is sent, so each call toggles. For
                // example, a visible visual sends false.
                flashControl.CallFunction("VisualVisible", !menuControl.VisualVisible);
            }
            else
            {
                if (webBrowser != null)
                {
                    Common.JS.GlobalMethod.InvokeScript(webBrowser, "dorlania.draw.VisibleCanvas", !menuControl.VisualVisible);
                }
            }
            // The icon is updated on both paths, and also when no content control exists.
            menuControl.ChangeVisualVisubleIcon(!menuControl.VisualVisible);
        }

        /// <summary>
        /// デフォルト
        /// </summary>
        public void ZoomDefault()
        {
            //Flash制御
            if (flashControl != null)
            {
                if (flashControl.GetFlashError())
                {
                    return;
                }
                flashControl.CallFunction("ZoomDefault");
            }
            else
            {
                if (webBrowser != null)
                {
                    Common.JS.GlobalMethod.InvokeScript(webBrowser, "dorlania.view.ZoomDefault");
                }
            }
            // Resetting the zoom also ends grab mode.
            this.IsGrabMode = false;
        }

        /// <summary>
        /// 拡大
        /// </summary>
        public void ZoomIn()
        {
            if (flashControl != null)
            {
                if (flashControl.GetFlashError())
                {
                    return;
                }
                // The current mode is cleared with NoMode before zooming, and MoveMaterial is then
                // switched off.
                flashControl.CallFunction("NoMode");
                flashControl.CallFunction("ZoomIn");
                flashControl.CallFunction("MoveMaterial", false);
            }
            else
            {
                if (webBrowser != null)
                {
                    // The browser path receives a cursor file path converted for JavaScript, taken
                    // from the cursor folder.
                    var path = Path.Combine(Common.JS.GlobalMethod.GetCursorPath(), "zoomin.cur");
                    Common.JS.GlobalMethod.InvokeScript(webBrowser, "dorlania.view.ZoomIn",
                        Common.JS.GlobalMethod.ConvertPathForJS(path));
                }
            }
            this.IsGrabMode = false;
        }

        /// <summary>
        /// 縮小
        /// </summary>
        public void ZoomOut()
        {
            if (flashControl != null)
            {
                if (flashControl.GetFlashError())
                {
                    return;
                }
                flashControl.CallFunction("NoMode");
                flashControl.CallFunction("ZoomOut");
                flashControl.CallFunction("MoveMaterial", false);
            }
            else
            {
                if (webBrowser != null)
                {
                    var path = Path.Combine(Common.JS.GlobalMethod.GetCursorPath(), "zoomout.cur");
                    Common.JS.GlobalMethod.InvokeScript(webBrowser, "dorlania.view.ZoomOut",
                        Common.JS.GlobalMethod.ConvertPathForJS(path));
                }
            }
            this.IsGrabMode = false;
        }

        /// <summary>
        /// 部分拡大表示
        /// </summary>
        public void ZoomInPart()
        {
            if (flashControl != null)
            {
                if (flashControl.GetFlashError())
                {
                    return;
                }
                flashControl.CallFunction("NoMode");
                flashControl.CallFunction("ZoomInPart");
                flashControl.CallFunction("MoveMaterial", false);
            }
            else
            {
                if (webBrowser != null)
                {
                    Common.JS.GlobalMethod.InvokeScript(webBrowser, "dorlania.view.ZoomInPart");
                }
            }
            this.IsGrabMode = false;
        }

        /// <summary>
        /// 選択
        /// </summary>
        public void Select()
        {
            if (flashControl != null)
            {
                if (flashControl.GetFlashError())
                {
                    return;
                }
                flashControl.CallFunction("NoMode");
            }
            else
            {
                if (webBrowser != null)
                {
                    // In the browser, selection is done by leaving zoom mode.
                    Common.JS.GlobalMethod.InvokeScript(webBrowser, "dorlania.view.ExitZoomMode");
                }
            }
            this.IsGrabMode = false;
        }

        /// <summary>
        /// 掴んで動かす
        /// </summary>
        public void Grab()
        {
            if (flashControl != null)
            {
                if (flashControl.GetFlashError())
                {
                    return;
                }
                // Grab mode is entered, and then MoveMaterial is switched off, just as in the zoom
                // commands.
                flashControl.CallFunction("GrabMode");
                flashControl.CallFunction("MoveMaterial", false);
            }
            else
            {
                if (webBrowser != null)
                {
                    var path = Path.Combine(Common.JS.GlobalMethod.GetCursorPath(), "hand.cur");
                    Common.JS.GlobalMethod.InvokeScript(webBrowser, "dorlania.view.GrabMode",
                        Common.JS.GlobalMethod.ConvertPathForJS(path));
                }
            }
            // This is the only place IsGrabMode becomes true.
            this.IsGrabMode = true;
        }
        
        /// <summary>
        /// 罫線の種類
        /// </summary>
        public void Kind(ref bool blankNoteMode)
        {
            // Kind works only through the Flash control and has no browser branch.
            if (flashControl.GetFlashError())
            {
                return;
            }
            // With no menu control, the flag is not toggled and nothing is sent.
            var m = menuControl;
            if (m != null)
            {
                //罫線変換
                blankNoteMode = !blankNoteMode;
                // The flag is toggled through ref, so the caller holds the state. When it is true,
                // the grid icon shows and the blank icon hides.
                if (blankNoteMode)
                {
                    //罫線アイコン
                    m.VisibleControlFromName("imageBlank", Visibility.Collapsed);
                    m.VisibleControlFromName("imageGrid", Visibility.Visible);
                }
                else
                {
                    //罫線アイコン
                    m.VisibleControlFromName("imageBlank", Visibility.Visible);
                    m.VisibleControlFromName("imageGrid", Visibility.Collapsed);
                }
                //Flash制御
                this.flashControl.CallFunction("ChangeNoteMode", blankNoteMode);
            }
        }

        /// <summary>
        /// ポップアップ設定
        /// </summary>
        public SettingWindow CallFunction(string mode, string title = "")
        {
            // Before the window is created, zoom or move mode is left and the visual is forced
            // visible. Returns null on a Flash error.
            if (flashControl != null)
            {
                if (flashControl.GetFlashError())
                {
                    return null;
                }
                flashControl.CallFunction("MoveMaterial", false);
                flashControl.CallFunction("VisualVisible", true);
            }
            else
            {
                if (webBrowser != null)
                {
                    Common.JS.GlobalMethod.InvokeScript(webBrowser, "dorlania.view.ExitZoomMode");
                    Common.JS.GlobalMethod.InvokeScript(webBrowser, "dorlania.draw.VisibleCanvas", true);
                }
            }
            menuControl.ChangeVisualVisubleIcon(true);
            this.IsGrabMode = false;
            // flashControl is passed as is, and is null on the browser path.
            return ControlMethod.CreateSettingWindow(mode, ownerWindow, flashControl, menuControl.MenuPanel, title);
        }
        
    }
}
