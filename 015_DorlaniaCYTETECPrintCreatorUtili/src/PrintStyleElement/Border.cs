using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintStyleElement
{
    /// <summary>
    /// 罫線の設定を格納します。
    /// </summary>
    public class Border : XMLElement
    {

        /// <summary>
        /// 問題罫線の表示 ・ 非表示を取得、設定する。
        /// </summary>
        public bool? Question = null;
        /// <summary>
        /// 水平　方向の罫線のタイプを取得、設定する。
        /// </summary>
        public PrintXML.Elements.PrintElement.Print.BorderType? Horizontal = null;
        /// <summary>
        /// 垂直具分の罫線タイプを取得、設定する。
        /// </summary>
        public PrintXML.Elements.PrintElement.Print.BorderType? Vertical = null;
        /// <summary>
        /// ページ罫線　タイプを取得、設定する。
        /// </summary>
        public PrintXML.Elements.PrintElement.Print.BorderType? Page = null;

        /// <summary>
        /// XMLエレメントを作成します。
        /// </summary>
        public override XElement GetXMLElement(string name)
        {
            XElement element = new XElement(name);
            if (Question != null)
                element.Add(new XAttribute("Question", Question.Value));
            // Unset values are left out of the element, and read back as null when loaded.
            if (Horizontal != null)
                element.Add(new XAttribute("Horizontal", (int)Horizontal.Value));
            if (Vertical != null)
                element.Add(new XAttribute("Vertical", (int)Vertical.Value));
            if (Page != null)
                element.Add(new XAttribute("Page", (int)Page.Value));
            return element;
        }

        /// <summary>
        /// XMLエレメントを取得します。
        /// </summary>
        public override void SetXMLElement(XElement element)
        {
            if (element == null)
                return;

            Question = GetAttributeBoolValue(element.Attribute("Question"));
            // A missing attribute reads back as null, which GetXMLElement leaves out when
            // saving.
            Horizontal = (PrintXML.Elements.PrintElement.Print.BorderType?)GetAttributeIntValue(element.Attribute("Horizontal"));
            Vertical = (PrintXML.Elements.PrintElement.Print.BorderType?)GetAttributeIntValue(element.Attribute("Vertical"));
            Page = (PrintXML.Elements.PrintElement.Print.BorderType?)GetAttributeIntValue(element.Attribute("Page"));
        }
    }
}
