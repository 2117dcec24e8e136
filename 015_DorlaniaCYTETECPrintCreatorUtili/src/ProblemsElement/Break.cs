using System;
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement
{
    /// <summary>
    /// A page break entry stored in the problem list alongside Problem entries. The Tag "Break"
    /// tells the two kinds apart.
    /// </summary>
    public class Break : ProblemBase
    {
        public enum Type_Break
        {
            PROBLEM = 1,
            QUESTION_BLOCKLAYOUT = 2,
            ANSWER_BLOCKLAYOUT = 3,
            EXPLANATION_BLOCKLAYOUT = 4
        }

        /// <summary>
        /// 改ページのタイプ
        /// </summary>
        public Type_Break? Type = Type_Break.PROBLEM;

        public Break() : base("Break")
        {
        }

        /// <summary>
        /// XElementを返します。
        /// </summary>
        /// <returns></returns>
        public override XElement GetXMLElement(string name)
        {
            XElement element = new XElement(name);
            // Written as the enum's int value, 1 to 4. A null Type is left out.
            element.Add(Type == null ? null : new XAttribute("Type", (int)Type));
            return element;
        }

        /// <summary>
        /// XElementから値をセットします。
        /// </summary>
        /// <param name="element"></param>
        public override void SetXMLElement(XElement element)
        {
            if (element == null)
            {
                return;
            }
            // Unknown numbers pass through the cast without any check.
            this.Type = (Type_Break?)GetAttributeIntValue(element.Attribute("Type"));
        }
    }
}
