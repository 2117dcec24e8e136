/*
 * Base class for the pages shown in the setting window. It switches between a compact icon-only
 * panel and the full panel, and it sets the drawing mode of an embedded WebBrowser by calling
 * named scripts inside it. A subclass must assign webBrowser before it calls the pen or eraser
 * helpers, because both pass that field straight to GlobalMethod.InvokeScript. MinimumMonode is
 * static, so every page shares one value rather than holding its own.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Dorlania.CYTETEC.Presentation.Common.JS;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// SettingWindowに表示する設定画面の基底クラス
    /// </summary>
    public abstract class SettingPage : Page
    {
        /// <summary>
        /// HTMLコンテンツの時に操作するWebBrowser
        /// </summary>
        public WebBrowser webBrowser;

        /// <summary>
        /// 最後に閉じた設定画面が小さくした状態だったか
        /// </summary>
        public static bool MinimumMonode { get; set; }

        /// <summary>
        /// 小さくした表示(panelIconOnly)と通常の表示(panelMain)を切り替え、閉じるボタンの表示状態を返す
        /// </summary>
        public virtual Visibility ChangeMinimumMode()
        {
            // Both panels are looked up by name in the page's XAML. A page without panelMain
            // cannot be shrunk, so the method returns Visible and changes nothing.
            UIElement panelIconOnly = this.FindName("panelIconOnly") as UIElement;
            UIElement panelMain = this.FindName("panelMain") as UIElement;
            if (panelMain == null)
            {
                return Visibility.Visible;
            }

            // The new state is always the opposite of panelMain's current one. Visible becomes
            // Collapsed, and Collapsed or Hidden becomes Visible.
            Visibility visibility = (panelMain.Visibility == Visibility.Visible) ? Visibility.Collapsed : Visibility.Visible;
            panelMain.Visibility = visibility;
            if (panelIconOnly != null)
            {
                // panelIconOnly is optional. When it exists it is set to the opposite of
                // panelMain, so exactly one of the two is shown after the toggle.
                panelIconOnly.Visibility = (visibility == Visibility.Visible) ? Visibility.Collapsed : Visibility.Visible;
            }
            return visibility;
        }

        /// <summary>
        /// WebBrowserをペン(マーカー)モードにして線種・色・太さを送る
        /// </summary>
        protected void sendPenModeToWebBrowser(bool isPen, string style, string color, int weight)
        {
            // isPen picks the pen cursor file or the marker cursor file, and that file name is
            // joined to the cursor folder path before it is sent to the script.
            string cursorPath = Path.Combine(GlobalMethod.GetCursorPath(), isPen ? Common.JS.ConstMembers.Cursor.Pen : Common.JS.ConstMembers.Cursor.Marker);
            GlobalMethod.InvokeScript(this.webBrowser, Common.JS.ConstMembers.ScriptName.SetPenMode, style, GlobalMethod.ConvertCapStyleForJS(style, isPen), GlobalMethod.ConvertPathForJS(cursorPath));
            // A null or empty color falls back to "0x000000". Three scripts go out in a fixed
            // order: first the mode with its style, cap style and cursor, then the color, then the
            // width.
            GlobalMethod.InvokeScript(this.webBrowser, Common.JS.ConstMembers.ScriptName.SetPenColor, GlobalMethod.ConvertColorForJS(string.IsNullOrEmpty(color) ? "0x000000" : color, isPen));
            GlobalMethod.InvokeScript(this.webBrowser, Common.JS.ConstMembers.ScriptName.SetPenWidth, GlobalMethod.ConvertWeightForJS(weight, isPen));
        }

        /// <summary>
        /// WebBrowserを消しゴムモードにする
        /// </summary>
        protected void changeDeleteModeToWebBrowser()
        {
            // The eraser needs only a mode switch and its own cursor file, so no color or width
            // scripts are sent.
            string cursorPath = Path.Combine(GlobalMethod.GetCursorPath(), Common.JS.ConstMembers.Cursor.Eraser);
            GlobalMethod.InvokeScript(this.webBrowser, Common.JS.ConstMembers.ScriptName.ChangeDeleteMode, GlobalMethod.ConvertPathForJS(cursorPath));
        }
    }
}
