using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintStyleElement
{
    /// <summary>
    /// 段組印刷の情報を格納します。
    /// </summary>
    public class Column : XMLElement
    {
        /// <summary>
        /// 傍注スペースの作成 / 非作成を取得、設定します。
        /// </summary>
        public bool? SideNote = null;
        /// <summary>
        /// 右側左段を取得、設定します。
        /// </summary>
        public ushort? Left = null;

        /// <summary>
        /// XMLエレメントを作成します。
        /// </summary>
        public override XElement GetXMLElement(string name)
        {
            // Each value becomes an attribute of the element only when it is set, because
            // XAttribute does not accept null.
            XElement element = new XElement(name);
            if (SideNote.HasValue)
                element.Add(new XAttribute("SideNote", SideNote));
            if (Left.HasValue)
                element.Add(new XAttribute("Left",Left));
            return element;
        }

        /// <summary>
        /// XMLエレメントを取得します。
        /// </summary>
        public override void SetXMLElement(XElement element)
        {
            if (element == null)
                return;

            // A missing attribute sets the field to null rather than keeping its old value.
            SideNote = GetAttributeBoolValue(element.Attribute("SideNote"));
            Left = GetAttributeUShortValue(element.Attribute("Left"));
        }
    }
}
