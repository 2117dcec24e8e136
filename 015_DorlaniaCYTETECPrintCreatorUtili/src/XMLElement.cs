/*
 * Defines the base for the print XML classes: each subclass turns its fields into an XElement
 * under a caller-chosen name and fills its fields from an XElement. The protected helpers read an
 * element's text or an attribute's value and parse it into a nullable string, int, short, ushort,
 * byte, double or bool. They return null when the node is absent or the text does not parse, so
 * subclasses can assign results straight to nullable fields without their own checks.
 */
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements
{
    public abstract class XMLElement
    {
        /// <summary>
        /// The caller picks the element name, so the same type can be written under any tag.
        /// </summary>
        public abstract XElement GetXMLElement(string name);
        /// <summary>
        /// The implementations here return at once on a null element, which lets callers pass the
        /// result of an Element lookup without checking it.
        /// </summary>
        public abstract void SetXMLElement(XElement element);

        /// <summary>
        /// XElement.Value is the concatenated text of all descendant text nodes, so
        /// &lt;A&gt;1&lt;B&gt;2&lt;/B&gt;&lt;/A&gt; reads as "12".
        /// </summary>
        protected string GetElementStringValue(XElement elm)
        {
            if (elm == null)
                return null;

            try
            {
                return elm.Value;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Parses with int.Parse under the current culture, which accepts surrounding whitespace
        /// and a sign. Text such as "1.5", or a value beyond the int range, throws and is caught,
        /// giving null. Example: " 42 " gives 42.
        /// </summary>
        protected int? GetElementIntValue(XElement elm)
        {
            if (elm == null)
                return null;

            string str = elm.Value;
            if (str == null)
                return null;

            try
            {
                return int.Parse(str);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Follows the same pattern as the int version; "40000" overflows short and returns null.
        /// </summary>
        protected short? GetElementShortValue(XElement elm)
        {
            if (elm == null)
                return null;

            string str = elm.Value;
            if (str == null)
                return null;

            try
            {
                return short.Parse(str);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Signed input such as "-1" overflows ushort and returns null.
        /// </summary>
        protected ushort? GetElementUShortValue(XElement elm)
        {
            if (elm == null)
                return null;

            string str = elm.Value;
            if (str == null)
                return null;

            try
            {
                return ushort.Parse(str);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Accepts 0 to 255 only, so "256" returns null.
        /// </summary>
        protected byte? GetElementByteValue(XElement elm)
        {
            if (elm == null)
                return null;

            string str = elm.Value;
            if (str == null)
                return null;

            try
            {
                return byte.Parse(str);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// double.Parse uses the current culture, so the decimal and group separators it expects
        /// depend on the machine's culture settings. Text that does not parse returns null.
        /// </summary>
        protected double? GetElementDoubleValue(XElement elm)
        {
            if (elm == null)
                return null;

            string str = elm.Value;
            if (str == null)
                return null;

            try
            {
                return double.Parse(str);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// bool.Parse accepts "true" or "false" in any letter case, with surrounding whitespace.
        /// Text such as "1" or "yes" returns null.
        /// </summary>
        protected bool? GetElementBoolValue(XElement elm)
        {
            if (elm == null)
                return null;

            string str = elm.Value;
            if (str == null)
                return null;

            try
            {
                return bool.Parse(str);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the attribute text unchanged, so an empty attribute gives an empty string rather
        /// than null.
        /// </summary>
        protected string GetAttributeStringValue(XAttribute attr)
        {
            if (attr == null)
                return null;

            try
            {
                return attr.Value;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// A missing attribute gives null. Text that int.Parse rejects, through bad format or
        /// overflow, is caught and also gives null. Example: SourceType="2" gives 2, and
        /// SourceType="x" gives null.
        /// </summary>
        protected int? GetAttributeIntValue(XAttribute attr)
        {
            if (attr == null)
                return null;

            string str = attr.Value;
            if (str == null)
                return null;

            try
            {
                return int.Parse(str);
            }
            catch
            {
                return null;
            }
        }

        protected short? GetAttributeShortValue(XAttribute attr)
        {
            if (attr == null)
                return null;

            string str = attr.Value;
            if (str == null)
                return null;

            try
            {
                return short.Parse(str);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Used for the font and row-count fields; "70000" or "-3" yields null, so that field is
        /// dropped on the next write.
        /// </summary>
        protected ushort? GetAttributeUShortValue(XAttribute attr)
        {
            if (attr == null)
                return null;

            string str = attr.Value;
            if (str == null)
                return null;

            try
            {
                return ushort.Parse(str);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Used for FontCharacterSet; values above 255 come back null.
        /// </summary>
        protected byte? GetAttributeByteValue(XAttribute attr)
        {
            if (attr == null)
                return null;

            string str = attr.Value;
            if (str == null)
                return null;

            try
            {
                return byte.Parse(str);
            }
            catch
            {
                return null;
            }
        }

        protected double? GetAttributeDoubleValue(XAttribute attr)
        {
            if (attr == null)
                return null;

            string str = attr.Value;
            if (str == null)
                return null;

            try
            {
                return double.Parse(str);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Pairs with XAttribute's bool formatting, which writes "true" or "false", so flags
        /// round-trip; any other text gives null.
        /// </summary>
        protected bool? GetAttributeBoolValue(XAttribute attr)
        {
            if (attr == null)
                return null;

            string str = attr.Value;
            if (str == null)
                return null;

            try
            {
                return bool.Parse(str);
            }
            catch
            {
                return null;
            }
        }
    }
}
