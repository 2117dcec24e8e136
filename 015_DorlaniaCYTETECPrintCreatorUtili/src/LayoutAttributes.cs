/*
 * Keeps four nullable boolean flags and maps them to attributes on a named XML element and back.
 * Writing skips null flags. Reading sets each flag from its attribute, or to null when the
 * attribute is absent or not a boolean.
 */
using System;
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements
{
    public class LayoutAttributes : XMLElement
    {
        public LayoutAttributes()
        {
            Question = true;
            Answer = true;
            Explanation = false;
            ExplanationMark = true;
        }
        public bool? Question;
        public bool? Answer;
        public bool? Explanation;
        public bool? ExplanationMark;

        /// <summary>
        /// XAttribute formats a bool as "true" or "false", which bool.Parse accepts on the way
        /// back, so a written element reads back to the same values.
        /// </summary>
        public override XElement GetXMLElement(string name)
        {
            XElement element = new XElement(name);

            element.Add(Question == null ? null : new XAttribute("Question", Question));
            element.Add(Answer == null ? null : new XAttribute("Answer", Answer));
            element.Add(Explanation == null ? null : new XAttribute("Explanation", Explanation));
            element.Add(ExplanationMark == null ? null : new XAttribute("ExplanationMark", ExplanationMark));

            return element;
        }

        public override void SetXMLElement(XElement element)
        {
            if (element == null)
                return;

            // Text such as "1" or "yes" does not parse as bool, so it becomes null.
            this.Question = GetAttributeBoolValue(element.Attribute("Question"));
            this.Answer = GetAttributeBoolValue(element.Attribute("Answer"));
            this.Explanation = GetAttributeBoolValue(element.Attribute("Explanation"));
            this.ExplanationMark = GetAttributeBoolValue(element.Attribute("ExplanationMark"));

            return;
        }
    }

}
