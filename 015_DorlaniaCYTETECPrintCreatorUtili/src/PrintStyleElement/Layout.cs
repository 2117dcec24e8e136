/*
 * Adds two optional flags for unlimited page breaks to the layout element built by the base class,
 * and reads them back from the same attribute names.
 */
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintStyleElement
{
    /// <summary>
    /// レイアウトのXMLのクラス
    /// </summary>
    public class Layout : LayoutAttributes
    {
        /// <summary>
        /// 改ページを無制限にして印刷するかどうかを保持
        /// </summary>
        public bool? Block = default;

        /// <summary>
        /// 改ページを無制限のチェックが入っていないときに改ページを折るかどうか
        /// </summary>
        public bool? BreakPageForBlock = default;

        public Layout() : base()
        {
        }

        /// <summary>
        /// A bool is written as the text true or false, and a null flag adds nothing because Add
        /// skips null.
        /// </summary>
        public override XElement GetXMLElement(string name)
        {
            XElement element = base.GetXMLElement(name);
            element.Add(Block == null ? null : new XAttribute("Block", Block));
            element.Add(BreakPageForBlock == null ? null : new XAttribute("BreakPageForBlock", BreakPageForBlock));
            return element;
        }

        /// <summary>
        /// The base values are read first, and a null element leaves every value as it was.
        /// </summary>
        public override void SetXMLElement(XElement element)
        {
            if (element == null)
            {
                return;
            }
            base.SetXMLElement(element);
            this.Block = GetAttributeBoolValue(element.Attribute("Block"));
            this.BreakPageForBlock = GetAttributeBoolValue(element.Attribute("BreakPageForBlock"));
        }
    }
}
