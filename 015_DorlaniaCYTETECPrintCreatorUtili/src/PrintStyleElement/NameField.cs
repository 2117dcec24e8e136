/*
 * Holds the name field settings of a header or footer and maps them to and from attributes of one
 * XML element, with no child elements.
 */
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintStyleElement
{
    /// <summary>
    /// ヘッダフッター表記形式（氏名欄）のXMLのクラス
    /// </summary>
    public class NameField : XMLElement
    {
        /// <summary>
        /// Written as the int value in the Position attribute; for example, BOTTOM is stored as 3
        /// and read back from 3.
        /// </summary>
        public enum NameFiledPosition
        {
            TOP1 = 1,
            TOP2 = 2,
            BOTTOM = 3
        }

        /// <summary>
        /// ヘッダフッター（氏名欄）の枠の有無及び種類を保持
        /// </summary>
        public enum NameFiledBorder
        {
            /// <summary>
            /// NONE is 0, so a border set to none is still written with the value 0, while a null
            /// Border writes nothing at all.
            /// </summary>
            NONE = 0,
            ENCLOSURE = 1,
            OVERLINE = 2,
            UNDERLINE = 3
        }

        /// <summary>
        /// All fields start as null, and GetXMLElement leaves a null field out.
        /// </summary>
        public bool? Visible = null;

        public NameFiledPosition? Position = null;

        public NameFiledBorder? Border = null;

        public string String = null;

        public override XElement GetXMLElement(string name)
        {
            XElement element = new XElement(name);
            element.Add(Visible == null ? null : new XAttribute("Visible", Visible));
            element.Add(Position == null ? null : new XAttribute("Position", (int)Position));
            element.Add(Border == null ? null : new XAttribute("Border", (int)Border));
            element.Add(String == null ? null : new XAttribute("String", String));
            return element;
        }

        /// <summary>
        /// Every field is overwritten by the value read from its attribute, with no fallback to the
        /// current value. Only a null element leaves the fields unchanged.
        /// </summary>
        public override void SetXMLElement(XElement element)
        {
            if (element == null)
            {
                return;
            }
            this.Visible = GetAttributeBoolValue(element.Attribute("Visible"));
            this.Position = (NameFiledPosition?)GetAttributeIntValue(element.Attribute("Position"));
            this.Border = (NameFiledBorder?)GetAttributeIntValue(element.Attribute("Border"));
            this.String = GetAttributeStringValue(element.Attribute("String"));
        }
    }
}
