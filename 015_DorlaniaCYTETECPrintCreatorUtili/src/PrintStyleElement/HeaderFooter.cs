/*
 * Maps the header and footer print settings to and from one XML element: the font data handled by
 * the base class, a Title child, a NameField child, and the shared Display and HeaderMargin
 * numbers. GetXMLElement and SetXMLElement use the same child and attribute names, so an element
 * written by one can be read back by the other.
 */
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintStyleElement
{
    /// <summary>
    /// ヘッダフッター表記形式のXMLのクラス
    /// </summary>
    public class HeaderFooter : FontAttributes
    {
        /// <summary>
        /// Stored as its int value in the Display attribute, so the numbers 1 to 3 must stay the
        /// same for saved XML to read back the same way.
        /// </summary>
        public enum Display_HeaderFooter
        {
            TOPPAGE_ONLY = 1,
            ALLPAGE_SAME = 2,
            ALLPAGE_EVERY = 3
        }

        public enum HeaderMargin_HeaderFotter
        {
            PAGE_EVERY = 1,
            PAGE_ALL = 2
        }

        /// <summary>
        /// ①ヘッダーフッター表記形式
        /// </summary>
        public Title Title;

        /// <summary>
        /// ②ヘッダーフッター（氏名欄）表記形式
        /// </summary>
        public NameField NameFiled;

        /// <summary>
        /// ①、②共通
        /// </summary>
        public Display_HeaderFooter? Display = null;

        /// <summary>
        /// ①、②共通
        /// </summary>
        public HeaderMargin_HeaderFotter? HeaderMargin = null;

        /// <summary>
        /// Both children are created up front, because GetXMLElement and SetXMLElement call them
        /// without a null check.
        /// </summary>
        public HeaderFooter() : base()
        {
            Title = new Title();
            NameFiled = new NameField();
        }

        public override XElement GetXMLElement(string name)
        {
            XElement element = base.GetXMLElement(name);
            element.Add(Title.GetXMLElement("Title"));
            element.Add(NameFiled.GetXMLElement("NameField"));
            // Display and HeaderMargin start as null, and are left out until they are set.
            element.Add(Display == null ? null : new XAttribute("Display", (int)Display));
            element.Add(HeaderMargin == null ? null : new XAttribute("HeaderMargin", (int)HeaderMargin));
            return element;
        }

        /// <summary>
        /// A null element changes nothing, and the base values are read before the children. A
        /// Display of 2 reads back as ALLPAGE_SAME, and a number outside the enum is still cast
        /// without a check.
        /// </summary>
        public override void SetXMLElement(XElement element)
        {
            if (element == null)
            {
                return;
            }
            base.SetXMLElement(element);
            Title.SetXMLElement(element.Element("Title"));
            NameFiled.SetXMLElement(element.Element("NameField"));
            this.Display = (Display_HeaderFooter?)GetAttributeIntValue(element.Attribute("Display"));
            this.HeaderMargin = (HeaderMargin_HeaderFotter?)GetAttributeIntValue(element.Attribute("HeaderMargin"));
        }
    }
}
