/*
 * Maps a problem's own style to an XML element with four children: layout, problem number, border
 * and interval. The two nested classes cover the number and border settings. Unlike the other
 * classes here, they always write their attributes, and they read them with a fallback to the
 * current value.
 */
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement
{
    public class Style : XMLElement
    {
        public LayoutAttributes Layout;

        public ProblemNo_Style ProblemNo;

        public Border_Style Border;

        public IntervalAttributes Interval;

        /// <summary>
        /// All four children are created here, because GetXMLElement and SetXMLElement use them
        /// without a null check.
        /// </summary>
        public Style()
        {
            Layout = new LayoutAttributes();
            ProblemNo = new ProblemNo_Style();
            Border = new Border_Style();
            Interval = new IntervalAttributes();
        }

        public override XElement GetXMLElement(string name)
        {
            XElement element = new XElement(name);
            element.Add(Layout.GetXMLElement("Layout"));
            element.Add(ProblemNo.GetXMLElement("ProblemNo"));
            element.Add(Border.GetXMLElement("Border"));
            element.Add(Interval.GetXMLElement("Interval"));
            return element;
        }

        /// <summary>
        /// Children are found by name, and a missing one passes null to that child's SetXMLElement.
        /// ProblemNo and Border return early on null.
        /// </summary>
        public override void SetXMLElement(XElement element)
        {
            if (element == null)
            {
                return;
            }
            Layout.SetXMLElement(element.Element("Layout"));
            ProblemNo.SetXMLElement(element.Element("ProblemNo"));
            Border.SetXMLElement(element.Element("Border"));
            Interval.SetXMLElement(element.Element("Interval"));
        }

        /// <summary>
        /// 問題スタイル要素の問題番号のスタイルを格納するクラス
        /// </summary>
        public class ProblemNo_Style : XMLElement
        {
            public bool? Visible = true;     // 表示ON

            public bool? Restart = false;     // 印刷では使わない

            public ushort? StartNumber = 1;   // 印刷では使わない

            /// <summary>
            /// All three attributes are written every time, so a new instance writes Visible true,
            /// Restart false and StartNumber 1.
            /// </summary>
            public override XElement GetXMLElement(string name)
            {
                XElement element = new XElement(name);
                element.Add(new XAttribute("Visible", Visible));
                element.Add(new XAttribute("Restart", Restart));
                element.Add(new XAttribute("StartNumber", StartNumber));
                return element;
            }

            /// <summary>
            /// A null element keeps all three values.
            /// </summary>
            public override void SetXMLElement(XElement element)
            {
                if (element == null)
                {
                    return;
                }
                // An absent attribute keeps the current value (by default true, false and 1).
                this.Visible = GetAttributeBoolValue(element.Attribute("Visible")) ?? this.Visible;
                this.Restart = GetAttributeBoolValue(element.Attribute("Restart")) ?? this.Restart;
                this.StartNumber = GetAttributeUShortValue(element.Attribute("StartNumber")) ?? this.StartNumber;
            }
        }

        /// <summary>
        /// 問題のスタイル要素のブロックのスタイルを格納するクラス
        /// </summary>
        public class Border_Style : XMLElement
        {
            /// <summary>
            /// 枠取り
            /// </summary>
            public bool? Question = false;

            /// <summary>
            /// Question is always written; on a new instance it is written as false.
            /// </summary>
            public override XElement GetXMLElement(string name)
            {
                XElement element = new XElement(name);
                element.Add(new XAttribute("Question", Question));
                return element;
            }

            public override void SetXMLElement(XElement element)
            {
                if (element == null)
                {
                    return;
                }
                // As in ProblemNo_Style, an element without Question keeps the current value,
                // which is false on a new instance.
                this.Question = GetAttributeBoolValue(element.Attribute("Question")) ?? this.Question;
            }
        }
    }
}
