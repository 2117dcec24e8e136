/*
 * Holds page margin settings, all nullable, and maps them to one XML element. Compatibility is
 * written as a child element, and every other setting is written as an attribute. SetXMLElement
 * reads each value back through helpers inherited from XMLElement. A null element leaves every
 * field unchanged.
 */
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintStyleElement
{
    /// <summary>
    /// 余白の情報を格納します。
    /// </summary>
    public class Margin : XMLElement
    {
        /// <summary>
        /// 新方式を使用する。　（編集不能）
        /// </summary>
        public bool? Compatibility = null;
        /// <summary>
        /// プリンタの物理余白を使用する。
        /// </summary>
        public bool? Default = null;
        /// <summary>
        /// 左余白を取得、設定する。
        /// </summary>
        public double? Left = null;
        /// <summary>
        /// 上余白を取得、設定する。
        /// </summary>
        public double? Top = null;
        /// <summary>
        /// 右余白を取得、設定する。
        /// </summary>
        public double? Right = null;
        /// <summary>
        /// 下余白を取得、設定する。
        /// </summary>
        public double? Bottom = null;
        /// <summary>
        /// 段の間隔を取得、設定する。
        /// </summary>
        public double? Column = null;
        /// <summary>
        /// ヘッダの自動計算を指定する。
        /// </summary>
        public bool? AutoHeader = null;
        /// <summary>
        /// ヘッダを指定する。
        /// </summary>
        public double? Header = null;
        /// <summary>
        /// とじしろを指定する。
        /// </summary>
        public bool? Binding = null;

        /// <summary>
        /// XMLエレメントを作成します。
        /// </summary>
        public override XElement GetXMLElement(string name)
        {
            // The element takes the name chosen by the caller.
            XElement element = new XElement(name);
            // The child element is always written; when Compatibility is null, it is an empty
            // <Compatibility/>.
            element.Add(new XElement("Compatibility", Compatibility));
            // Every other setting is an attribute, left out while it is null.
            element.Add(Default == null ? null : new XAttribute("Default", Default));
            // XAttribute formats a double with XmlConvert, so 12.5 is written as "12.5" whatever
            // the current culture.
            element.Add(Left == null ? null : new XAttribute("Left", Left));
            element.Add(Top == null ? null : new XAttribute("Top", Top));
            element.Add(Right == null ? null : new XAttribute("Right", Right));
            element.Add(Bottom == null ? null : new XAttribute("Bottom", Bottom));
            element.Add(Column == null ? null : new XAttribute("Column", Column));
            element.Add(AutoHeader == null ? null : new XAttribute("AutoHeader", AutoHeader));
            element.Add(Header == null ? null : new XAttribute("Header", Header));
            element.Add(Binding == null ? null : new XAttribute("Binding", Binding));
            return element;
        }

        /// <summary>
        /// XMLエレメントを取得します。
        /// </summary>
        public override void SetXMLElement(XElement element)
        {
            if (element == null)
                return;

            // Compatibility is read from the child element, not from an attribute, to match how
            // GetXMLElement writes it.
            Compatibility = GetElementBoolValue(element.Element("Compatibility"));
            Default = GetAttributeBoolValue(element.Attribute("Default"));
            Left = GetAttributeDoubleValue(element.Attribute("Left"));
            Top = GetAttributeDoubleValue(element.Attribute("Top"));
            Right = GetAttributeDoubleValue(element.Attribute("Right"));
            Bottom = GetAttributeDoubleValue(element.Attribute("Bottom"));
            Column = GetAttributeDoubleValue(element.Attribute("Column"));
            AutoHeader = GetAttributeBoolValue(element.Attribute("AutoHeader"));
            Header = GetAttributeDoubleValue(element.Attribute("Header"));
            // Every field is reassigned from the element, so a setting missing from the file
            // replaces any value held before.
            Binding = GetAttributeBoolValue(element.Attribute("Binding"));
        }
    }
}
