/*
 * Maps a header or footer title's visibility flag and text to two attributes of one XML element
 * and back.
 */
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintStyleElement
{
    /// <summary>
    /// ヘッダフッター表記形式のXMLのクラス
    /// </summary>
    public class Title : XMLElement
    {
        public bool? Visible = default;

        public string String = null;

        public Title() : base()
        {
        }

        public override XElement GetXMLElement(string name)
        {
            XElement element = new XElement(name);
            element.Add(Visible == null ? null : new XAttribute("Visible", Visible));
            element.Add(String == null ? null : new XAttribute("String", String));
            return element;
        }

        /// <summary>
        /// Both fields are overwritten from the attributes read, and a null element leaves them
        /// unchanged. A Title with neither field set writes an empty element.
        /// </summary>
        public override void SetXMLElement(XElement element)
        {
            if (element == null)
            {
                return;
            }
            this.Visible = GetAttributeBoolValue(element.Attribute("Visible"));
            this.String = GetAttributeStringValue(element.Attribute("String"));
        }
    }
}
