/*
 * Adds two optional flags, KeepProblem and PageBreak, to the interval settings handled by
 * IntervalAttributes. They are stored as attributes on the element the base class builds, and read
 * back after the base class has read its own part.
 */
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintStyleElement
{
    /// <summary>
    /// 印刷間隔の情報を格納します。
    /// </summary>
    public class Interval : IntervalAttributes
    {


        /// <summary>
        /// 選択肢の印刷間隔を固定を取得、設定する。
        /// </summary>
        public bool? KeepProblem = null;
        /// <summary>
        /// ページ改行を取得、設定する。
        /// </summary>
        public bool? PageBreak = null;

        /// <summary>
        /// XMLエレメントを作成します。
        /// </summary>
        public override XElement GetXMLElement(string name)
        {
            // The base class creates the element under the given name first, and these two
            // attributes are appended to it.
            XElement element = base.GetXMLElement(name);
            // A null flag adds nothing, so the attribute is left out and loads back through the
            // base-class helper.
            element.Add(KeepProblem == null ? null : new XAttribute("KeepProblem", KeepProblem));
            element.Add(PageBreak == null ? null : new XAttribute("PageBreak", PageBreak));
            return element;
        }

        /// <summary>
        /// XMLエレメントを取得します。
        /// </summary>
        public override void SetXMLElement(XElement element)
        {
            if (element == null)
                return;

            // The base class reads only an element that is not null, because of the check above.
            base.SetXMLElement(element);
            KeepProblem = GetAttributeBoolValue(element.Attribute("KeepProblem"));
            PageBreak = GetAttributeBoolValue(element.Attribute("PageBreak"));
        }
    }
}
