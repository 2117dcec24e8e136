/*
 * Carries four row counts and converts them to and from attributes of a named XML element.
 * GetXMLElement writes only the non-null counts. SetXMLElement overwrites all four from the
 * element's attributes through the XMLElement parsing helpers.
 */
using System;
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements
{
    public class IntervalAttributes : XMLElement
    {
        /// <summary>
        /// These defaults apply only to a fresh object; a later SetXMLElement replaces them.
        /// </summary>
        public IntervalAttributes()
        {
            ProblemRows = 2;
            QuestionRows = 2;
            AnswerRows = 0;
            ExplanationRows = 0;
        }

        public ushort? ProblemRows;
        public ushort? QuestionRows;
        public ushort? AnswerRows;
        public ushort? ExplanationRows;

        public override XElement GetXMLElement(string name)
        {
            XElement element = new XElement(name);

            element.Add(ProblemRows == null ? null : new XAttribute("ProblemRows", ProblemRows));
            element.Add(QuestionRows == null ? null : new XAttribute("QuestionRows", QuestionRows));
            element.Add(AnswerRows == null ? null : new XAttribute("AnswerRows", AnswerRows));
            element.Add(ExplanationRows == null ? null : new XAttribute("ExplanationRows", ExplanationRows));

            return element;
        }

        public override void SetXMLElement(XElement element)
        {
            if (element == null)
                return;

            // Each value is parsed as ushort, so a missing attribute, a negative number or
            // anything above 65535 leaves that count null.
            this.ProblemRows = GetAttributeUShortValue(element.Attribute("ProblemRows"));
            this.QuestionRows = GetAttributeUShortValue(element.Attribute("QuestionRows"));
            this.AnswerRows = GetAttributeUShortValue(element.Attribute("AnswerRows"));
            this.ExplanationRows = GetAttributeUShortValue(element.Attribute("ExplanationRows"));

            return;
        }
    }

}
