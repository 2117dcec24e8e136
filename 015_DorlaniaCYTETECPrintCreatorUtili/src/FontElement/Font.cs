/*
 * Maps font settings to and from XML: a Font element holds one Change child and one Mode child,
 * and each child stores its values as attributes. Writing goes from Font down to both children.
 * Reading hands each child the sub-element with the matching name. Change and Mode write only the
 * fields that hold a value.
 */
using System;
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.FontElement
{
    public class Font : XMLElement
    {
        /// <summary>
        /// Both children are created in the constructor, so they are non-null unless a caller
        /// reassigns them, and both methods below use them without a null check.
        /// </summary>
        public Change Change;
        public Mode Mode;
        public Font()
        {
            Change = new Change();
            Mode = new Mode();
        }

        // XMLへの出力
        public override XElement GetXMLElement(string name)
        {
            var rtnEle = new XElement(name);

            // Both children are always emitted, even with no attributes. For example, a fresh Font
            // gives <name><Change /><Mode /></name>.
            rtnEle.Add(Change.GetXMLElement("Change"));
            rtnEle.Add(Mode.GetXMLElement("Mode"));
            return rtnEle;
        }
        //XMLの読み込み
        public override void SetXMLElement(XElement element)
        {
            if (element == null) { return; }
            // If a child is absent, Element returns null and the child's own null check returns
            // early, so that child keeps its earlier values.
            Change.SetXMLElement(element.Element("Change"));
            Mode.SetXMLElement(element.Element("Mode"));
        }
    }

    public class Change : XMLElement
    {
        public string JFontFace;
        public string UFontFace;
        public int? FontSize;
        public int? RightFontSize;

        public Change()
        {
            // Null marks a value as unset, so GetXMLElement writes no attribute for it.
            JFontFace = null;
            UFontFace = null;
            FontSize = null;
            RightFontSize = null;
        }

        // XMLへの出力
        public override XElement GetXMLElement(string name)
        {
            var rtnEle = new XElement(name);

            if (JFontFace != null) rtnEle.Add(new XAttribute(nameof(JFontFace), JFontFace));
            if (UFontFace != null) rtnEle.Add(new XAttribute(nameof(UFontFace), UFontFace));
            // Attribute names come from nameof, so renaming a field changes the XML name it reads
            // and writes.
            if (FontSize != null) rtnEle.Add(new XAttribute(nameof(FontSize), FontSize));
            if (RightFontSize != null) rtnEle.Add(new XAttribute(nameof(RightFontSize), RightFontSize));
            return rtnEle;
        }
        //XMLの読み込み
        public override void SetXMLElement(XElement element)
        {
            if (element == null) { return; }
            JFontFace = GetAttributeStringValue(element.Attribute(nameof(JFontFace)));
            UFontFace = GetAttributeStringValue(element.Attribute(nameof(UFontFace)));
            FontSize = GetAttributeIntValue(element.Attribute(nameof(FontSize)));
            RightFontSize = GetAttributeIntValue(element.Attribute(nameof(RightFontSize)));
        }
    }
    
    public class Mode : XMLElement
    {
        public bool? FixFontSize;
        public ushort? FontSize;
        public Mode()
        {
            FixFontSize = null;
            FontSize = null;
        }

        // XMLへの出力
        public override XElement GetXMLElement(string name)
        {
            var rtnEle = new XElement(name);

            // XAttribute writes a bool value as lowercase "true" or "false".
            if (FixFontSize != null) rtnEle.Add(new XAttribute(nameof(FixFontSize), FixFontSize));
            if (FontSize != null) rtnEle.Add(new XAttribute(nameof(FontSize), FontSize));
            return rtnEle;
        }
        //XMLの読み込み
        public override void SetXMLElement(XElement element)
        {
            if (element == null) { return; }
            FixFontSize = GetAttributeBoolValue(element.Attribute(nameof(FixFontSize)));
            // FontSize is read as ushort here, while Change.FontSize is an int.
            FontSize = GetAttributeUShortValue(element.Attribute(nameof(FontSize)));
        }
    }
}
