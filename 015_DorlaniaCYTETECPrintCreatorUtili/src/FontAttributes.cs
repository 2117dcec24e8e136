/*
 * Holds a set of font settings and writes them as attributes of a named XML element, or reads them
 * back. The constructor fills every field with a default, and GetXMLElement emits one attribute
 * per non-null field. SetXMLElement replaces every field with the parsed attribute value, using
 * the XMLElement helpers. Title and Source extend this class and add their own attributes to the
 * same element.
 */
using System;
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements
{
    public class FontAttributes : XMLElement
    {
        public FontAttributes()
        {
            FontFace = "ＭＳ 明朝";
            FontHeight = 18;
            FontWeight = 400;
            FontPitch = 0;
            FontCharacterSet = 0x80;
            Italic = 0;
            UnderLine = 0;
        }
        /// <summary>
        /// A null field means its attribute is left out when writing.
        /// </summary>
        public string FontFace;
        public ushort? FontHeight;
        public ushort? FontWeight;
        public ushort? FontPitch;
        public byte? FontCharacterSet;
        public ushort? Italic;
        public ushort? UnderLine;

        public override XElement GetXMLElement(string name)
        {
            XElement element = new XElement(name);

            // XContainer.Add ignores null content, so the conditional lets a null field drop its
            // attribute without a separate if.
            element.Add(FontFace == null ? null : new XAttribute("FontFace", FontFace));
            element.Add(FontHeight == null ? null : new XAttribute("FontHeight", FontHeight));
            element.Add(FontWeight == null ? null : new XAttribute("FontWeight", FontWeight));
            element.Add(FontPitch == null ? null : new XAttribute("FontPitch", FontPitch));
            element.Add(FontCharacterSet == null ? null : new XAttribute("FontCharacterSet", FontCharacterSet));
            element.Add(Italic == null ? null : new XAttribute("Italic", Italic));
            element.Add(UnderLine == null ? null : new XAttribute("UnderLine", UnderLine));

            return element;
        }

        /// <summary>
        /// Every field is assigned here. An attribute that is missing or fails to parse, such as
        /// FontHeight="abc" or FontCharacterSet="300", sets its field to null instead of keeping
        /// the constructor default, and the next write omits it. A null element leaves all fields
        /// untouched.
        /// </summary>
        public override void SetXMLElement(XElement element)
        {
            if (element == null)
                return;

            this.FontFace = GetAttributeStringValue(element.Attribute("FontFace"));
            this.FontHeight = GetAttributeUShortValue(element.Attribute("FontHeight"));
            this.FontWeight = GetAttributeUShortValue(element.Attribute("FontWeight"));
            this.FontPitch = GetAttributeUShortValue(element.Attribute("FontPitch"));
            this.FontCharacterSet = GetAttributeByteValue(element.Attribute("FontCharacterSet"));
            this.Italic = GetAttributeUShortValue(element.Attribute("Italic"));
            this.UnderLine = GetAttributeUShortValue(element.Attribute("UnderLine"));

            return;
        }
    }
}
