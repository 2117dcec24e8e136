/*
 * Gathers the whole print style as ten parts and turns it into one XML element with a child for
 * each part, or fills the parts from such an element. The constructor creates every part, so both
 * methods can call each part without a null check. Writing and reading use the same child names,
 * and each part handles its own attributes. The order of the Add calls sets the order of the
 * children in the output.
 */
using System.Xml.Linq;
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemTitleElement;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintStyleElement
{
    /// <summary>
    /// 印刷スタイルのXMLのクラス
    /// </summary>
    public class PrintStyle : XMLElement
    {
        public Paper Paper;

        public Layout Layout;

        public HeaderFooter HeaderFooter;

        public ProblemNumber ProblemNumber;

        public PageNumber PageNumber;

        public ProblemTitle ProblemTitle;

        public Border Border;

        public Interval Interval;

        public Column Column;

        public Margin Margin;

        public PrintStyle()
        {
            Paper = new Paper();
            Layout = new Layout();
            HeaderFooter = new HeaderFooter();
            ProblemNumber = new ProblemNumber();
            PageNumber = new PageNumber();
            ProblemTitle = new ProblemTitle();
            Border = new Border();
            Interval = new Interval();
            Column = new Column();
            Margin = new Margin();
        }

        /// <summary>
        /// The children come out in this order. Paper, Layout and HeaderFooter give an element even
        /// when none of their values are set.
        /// </summary>
        public override XElement GetXMLElement(string name)
        {
            XElement element = new XElement(name);
            element.Add(Paper.GetXMLElement("Paper"));
            element.Add(Layout.GetXMLElement("Layout"));
            element.Add(HeaderFooter.GetXMLElement("HeaderFooter"));
            element.Add(ProblemNumber.GetXMLElement("ProblemNumber"));
            element.Add(PageNumber.GetXMLElement("PageNumber"));
            element.Add(ProblemTitle.GetXMLElement("ProblemTitle"));
            element.Add(Border.GetXMLElement("Border"));
            element.Add(Interval.GetXMLElement("Interval"));
            element.Add(Column.GetXMLElement("Column"));
            element.Add(Margin.GetXMLElement("Margin"));
            return element;
        }

        /// <summary>
        /// Children are looked up by name, so their order in the input doesn't matter. A missing
        /// child passes null to its part, and Paper, Layout and HeaderFooter ignore that null.
        /// </summary>
        public override void SetXMLElement(XElement element)
        {
            if (element == null)
            {
                return;
            }
            Paper.SetXMLElement(element.Element("Paper"));
            Layout.SetXMLElement(element.Element("Layout"));
            HeaderFooter.SetXMLElement(element.Element("HeaderFooter"));
            ProblemNumber.SetXMLElement(element.Element("ProblemNumber"));
            PageNumber.SetXMLElement(element.Element("PageNumber"));
            ProblemTitle.SetXMLElement(element.Element("ProblemTitle"));
            Border.SetXMLElement(element.Element("Border"));
            Interval.SetXMLElement(element.Element("Interval"));
            Column.SetXMLElement(element.Element("Column"));
            Margin.SetXMLElement(element.Element("Margin"));
        }
    }
}
