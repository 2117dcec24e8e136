/*
 * Reads an XML file of func elements and turns each into a SettingHtml5Item that gives a toolbar
 * button name, a Visibility and an enabled flag. The constructor does all the work. It streams the
 * file and accepts only func elements whose name, visibility and enable attributes are all
 * non-empty. It hands the name to GetButtonName or, for the group name "Zoom-Grab", to
 * SetZoomAndGrab, which adds six items at once. Text values are mapped leniently, so unknown
 * visibility means Visible and only "false" disables.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.IO;
using System.Xml;

namespace Dorlania.CYTETEC.Presentation
{
    public class Html5ContentsSettings
    {
        private const string StrXmlElemFunc = "func";
        private const string StrXmlAttrName = "name";
        private const string StrXmlAttrEnable = "enable";
        private const string StrXmlAttrVisibility = "visibility";

        /// <summary>
        /// True by default. It becomes false once a "Zoom-Grab" entry is read, and no later entry
        /// sets it back.
        /// </summary>
        public bool IsZoomEnable { get; set; }

        /// <summary>
        /// Items are appended in file order. A repeated func name adds another item rather than
        /// replacing the earlier one.
        /// </summary>
        public List<SettingHtml5Item> items = new List<SettingHtml5Item>();

        public Html5ContentsSettings(string SettingsXmlPath)
        {
            IsZoomEnable = true;

            // A missing file leaves the list empty and IsZoomEnable true.
            if (!File.Exists(SettingsXmlPath))
            {
                return;
            }

            // Any read or XML error ends parsing quietly, and items added before the error are
            // kept.
            try
            {
                var settings = new XmlReaderSettings();
                settings.IgnoreWhitespace = true;
                settings.IgnoreComments = true;
                using (XmlReader reader = XmlReader.Create(SettingsXmlPath, settings))
                {
                    while (reader.Read())
                    {
                        if (reader.MoveToContent() == XmlNodeType.Element)
                        {
                            if (reader.HasAttributes && (reader.LocalName == StrXmlElemFunc))
                            {
                                string strFuncString = reader.GetAttribute(StrXmlAttrName);
                                string strFuncVisibility = reader.GetAttribute(StrXmlAttrVisibility);
                                string strFuncEnable = reader.GetAttribute(StrXmlAttrEnable);
                                // Elements missing any of the three attributes are skipped without
                                // notice.
                                if (!string.IsNullOrEmpty(strFuncString)
                                    && !string.IsNullOrEmpty(strFuncVisibility)
                                    && !string.IsNullOrEmpty(strFuncEnable))
                                {
                                    if (strFuncString == "Zoom-Grab")
                                    {
                                        SetZoomAndGrab(strFuncVisibility, strFuncEnable);
                                    }
                                    else
                                    {
                                        // A name that GetButtonName does not list still adds an
                                        // item, with an empty string as its Name.
                                        items.Add(new SettingHtml5Item(GetButtonName(strFuncString),
                                                                       GetVisibleStatus(strFuncVisibility),
                                                                       GetEnableStatus(strFuncEnable)));
                                    }
                                }
                            }
                        }
                    }
                    reader.Close();
                }
            }
            catch
            {
            }
        }

        private string GetButtonName(string FuncStr)
        {
            string strButtonName = string.Empty;
            switch (FuncStr)
            {
                case "ZoomInPart":
                    strButtonName = "buttonZoomInPart";
                    break;
                case "ZoomIn":
                    strButtonName = "buttonZoomIn";
                    break;
                case "ZoomOut":
                    strButtonName = "buttonZoomOut";
                    break;
                case "ZoomDefault":
                    strButtonName = "buttonZoomDefault";
                    break;
                case "GrabMode":
                    strButtonName = "buttonGrab";
                    break;
                case "NoMode":
                    strButtonName = "buttonSelect";
                    break;
                default:
                    break;
            }
            return strButtonName;
        }

        private void SetZoomAndGrab(string visible, string isEnable)
        {
            // The same visibility and enabled values apply to all six zoom and grab buttons. For
            // example, visibility "Hidden" with enable "FALSE" hides and disables each of them.
            items.Add(new SettingHtml5Item(GetButtonName("ZoomInPart"), GetVisibleStatus(visible), GetEnableStatus(isEnable)));
            items.Add(new SettingHtml5Item(GetButtonName("ZoomIn"), GetVisibleStatus(visible), GetEnableStatus(isEnable)));
            items.Add(new SettingHtml5Item(GetButtonName("ZoomOut"), GetVisibleStatus(visible), GetEnableStatus(isEnable)));
            items.Add(new SettingHtml5Item(GetButtonName("ZoomDefault"), GetVisibleStatus(visible), GetEnableStatus(isEnable)));
            items.Add(new SettingHtml5Item(GetButtonName("GrabMode"), GetVisibleStatus(visible), GetEnableStatus(isEnable)));
            items.Add(new SettingHtml5Item(GetButtonName("NoMode"), GetVisibleStatus(visible), GetEnableStatus(isEnable)));
            IsZoomEnable = false;
        }

        private Visibility GetVisibleStatus(string VisibleStr)
        {
            Visibility Result = Visibility.Visible;
            // Matching ignores case, so "HIDDEN" gives Hidden; any other text falls back to
            // Visible.
            switch (VisibleStr.ToLower())
            {
                case "visible": Result = Visibility.Visible; break;
                case "hidden": Result = Visibility.Hidden; break;
                case "collapsed": Result = Visibility.Collapsed; break;
                default: Result = Visibility.Visible; break;
            }
            return Result;
        }

        private bool GetEnableStatus(string EnableStr)
        {
            bool Result = true;
            // Only "false", in any letter case, disables; "0", "no" or any other text leave the
            // item enabled.
            if (EnableStr.ToLower() == "false")
            {
                Result = false;
            }
            return Result;
        }
    }
}
