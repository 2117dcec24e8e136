/*
 * Converts drawing values such as paths, stroke widths, colors and cap styles into the strings
 * that scripts in a hosted browser page use, and runs those scripts from C#. Resource folders are
 * located under the executable folder, with cursors inside the HTML resources folder. InvokeScript
 * builds a JavaScript call string and runs it through eval. BrowserDefaultSetting reaches the
 * browser's underlying ActiveX object by reflection to set its script error and drop behavior.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Windows;
using System.Windows.Controls;

namespace Dorlania.CYTETEC.Presentation.Common.JS
{
    public static class GlobalMethod
    {
        /// <summary>
        /// Returns "" for null or empty input. Otherwise path1 must be absolute, because the Uri
        /// constructor throws on a relative string. When a base Uri is given, the result is
        /// relative to it.
        /// </summary>
        public static string ConvertPathForJS(string path1, Uri path2 = null)
        {
            if (string.IsNullOrEmpty(path1))
                return "";
            if (path2 == null)
                return new Uri(path1).ToString();

            Uri target = new Uri(path1);
            return path2.MakeRelativeUri(target).ToString();
        }

        public static string ConvertWeightForJS(int wightNo, bool isPen)
        {
            int width = 1;
            // Any index outside 0 to 6 keeps width 1. Non-pen strokes are doubled, so index 2 with
            // isPen false gives 8 * 2 = "16".
            switch (wightNo)
            {
                case 0: width = 3; break;
                case 1: width = 5; break;
                case 2: width = 8; break;
                case 3: width = 13; break;
                case 4: width = 21; break;
                case 5: width = 1; break;
                case 6: width = 2; break;
            }
            if (!isPen)
            {
                width *= 2;
            }
            return width.ToString();
        }

        public static string ConvertColorForJS(string htmlColor, bool isPen)
        {
            // Six exact, case-sensitive values are swapped for other colors before parsing; any
            // other value passes through unchanged.
            switch (htmlColor)
            {
                case "0xFF0000":
                    htmlColor = "0xFF2800";
                    break;
                case "0x0000FF":
                    htmlColor = "0x0041FF";
                    break;
                case "0xFAE700":
                    htmlColor = "0xFAF500";
                    break;
                case "0x21C21C":
                    htmlColor = "0x35A16B";
                    break;
                case "0xBD6DEA":
                    htmlColor = "0x9A0079";
                    break;
                case "0xFCB55F":
                    htmlColor = "0xFF9900";
                    break;
                default:
                    break;
            }
            // The "0x" prefix becomes "#" so ColorTranslator can read it. For example "0x123456"
            // parses to R 18, G 52, B 86 and returns "rgba(18,52,86,1)" for a pen, or alpha 0.3
            // otherwise.
            Color color = ColorTranslator.FromHtml(htmlColor.Replace("0x", "#"));
            return string.Format("rgba({0:d},{1:d},{2:d},{3})",
                                  (int)color.R,
                                  (int)color.G,
                                  (int)color.B,
                                  isPen ? "1" : "0.3");
        }

        public static string ConvertCapStyleForJS(string style, bool isPen)
        {
            // Pens always get round caps. Other strokes get round caps only in "FreeMode" and butt
            // caps for any other style.
            if (isPen)
            {
                return "round";
            }

            if ("FreeMode" == style)
            {
                return "round";
            }

            return "butt";
        }

        public static string GetJSPath()
        {
            return Path.Combine(InitializePresentation.ExePath, @"HTMLResources");
        }

        public static string GetCursorPath()
        {
            return Path.Combine(GetJSPath(), "cur");
        }

        [HandleProcessCorruptedStateExceptions]
        public static object InvokeScript(WebBrowser webBrowser, string scriptName, params object[] objects)
        {
            try
            {
                // Each argument becomes a single-quoted string with backslashes doubled and quotes
                // escaped, so name "f" with arguments 1 and "it's" evaluates f('1', 'it\'s');. Any
                // exception, such as a null argument, returns null.
                string callScript = scriptName + "(";
                for (int i = 0; i < objects.Count(); i++)
                {
                    string argument = objects.ElementAt(i).ToString().Replace("\\", "\\\\").Replace("'", "\\'");
                    callScript = callScript + "'" + argument + "'";
                    if (i < objects.Count() - 1)
                        callScript += ", ";
                }
                callScript += ");";
                object retval = webBrowser.InvokeScript("eval", new object[] { callScript });
                return retval;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static void BrowserDefaultSetting(WebBrowser webBrowser)
        {
            try
            {
                PropertyInfo pi2 = typeof(WebBrowser).GetProperty("AxIWebBrowser2", BindingFlags.NonPublic | BindingFlags.Instance);
                if (pi2 != null)
                {
                    object site = pi2.GetValue(webBrowser, null);
                    if (site != null)
                    {
                        string strNoScriptDbgPath = Path.Combine(InitializePresentation.ExePath, "HtmlScriptErrorCheck");
                        // Silent suppresses script error dialogs unless a file named
                        // HtmlScriptErrorCheck exists beside the executable. Drop targeting is
                        // turned off either way, and any reflection failure is swallowed.
                        if (!File.Exists(strNoScriptDbgPath))
                        {
                            site.GetType().InvokeMember("Silent", BindingFlags.SetProperty, null, site, new object[] { true });
                        }
                        site.GetType().InvokeMember("RegisterAsDropTarget", BindingFlags.SetProperty, null, site, new object[] { false });
                    }
                }
            }
            catch
            {
            }
        }
    }
}
