/*
 * Serialises a title block as a named element with Title and Source child elements plus three
 * optional boolean attributes, and reads it back. GetXMLElement delegates the children to Title
 * and Source, whose FontAttributes base writes the font attributes. SetXMLElement passes the
 * matching child elements to the same objects, so both must be non-null before either call.
 */
using System;
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemTitleElement
{
    public class ProblemTitle : XMLElement
    {
        /// <summary>
        /// Title and Source are created here because both XML methods use them without a null
        /// check. The three flags start null, so a new object writes no Question, Answer or
        /// Explanation attribute.
        /// </summary>
        public ProblemTitle()
        {
            Title = new Title();
            Source = new Source();
            Question = null;
            Answer = null;
            Explanation = null;
        }
        public Title Title;
        public Source Source;
        public bool? Question;
        public bool? Answer;
        public bool? Explanation;

        public override XElement GetXMLElement(string name)
        {
            XElement element = new XElement(name);

            element.Add(Title.GetXMLElement("Title"));
            element.Add(Source.GetXMLElement("Source"));
            element.Add(Question == null ? null : new XAttribute("Question", Question));
            element.Add(Answer == null ? null : new XAttribute("Answer", Answer));
            element.Add(Explanation == null ? null : new XAttribute("Explanation", Explanation));

            return element;
        }

        public override void SetXMLElement(XElement element)
        {
            if (element == null)
                return;

            // The existing Title and Source objects are refilled in place. If a child element is
            // missing, Element returns null and their SetXMLElement returns early, so their
            // previous values stay.
            Title.SetXMLElement(element.Element("Title"));
            Source.SetXMLElement(element.Element("Source"));
            this.Question = GetAttributeBoolValue(element.Attribute("Question"));
            this.Answer = GetAttributeBoolValue(element.Attribute("Answer"));
            this.Explanation = GetAttributeBoolValue(element.Attribute("Explanation"));

            return;
        }
    }
}
