using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintStyleElement
{
    /// <summary>
    /// ページ番号の設定を格納します。
    /// </summary>
    public class PageNumber : XMLElement
    {
        /// <summary>
        /// ページ番号の表示 ・ 非表示を取得、設定する。
        /// </summary>
        public bool? Visible = null;
        /// <summary>
        /// ページ番号の初期値を取得、設定する。
        /// </summary>
        public ushort? StartNumber = null;
        /// <summary>
        /// 0の表示 / 非表示を取得、設定する。
        /// </summary>
        public bool? No0Display = null;

        /// <summary>
        /// XMLエレメントを作成します。
        /// </summary>
        public override XElement GetXMLElement(string name)
        {
            // All three values go in as attributes, and a null one is left out.
            XElement element = new XElement(name);
            element.Add(Visible == null ? null : new XAttribute("Visible", Visible));
            element.Add(StartNumber == null ? null : new XAttribute("StartNumber", StartNumber));
            element.Add(No0Display == null ? null : new XAttribute("No0Display", No0Display));
            return element;
        }

        /// <summary>
        /// XMLエレメントを取得します。
        /// </summary>
        public override void SetXMLElement(XElement element)
        {
            // With no element the fields keep their current values; when the element exists, each
            // missing attribute comes back as null.
            if (element == null)
                return;

            Visible = GetAttributeBoolValue(element.Attribute("Visible"));
            StartNumber = GetAttributeUShortValue(element.Attribute("StartNumber"));
            No0Display = GetAttributeBoolValue(element.Attribute("No0Display"));
        }
    }
}
