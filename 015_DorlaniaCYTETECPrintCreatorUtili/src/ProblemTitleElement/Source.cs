/*
 * Extends the font settings with a Visible flag and a SourceType enum, all written as attributes
 * on one element. The base font attributes are written and read first, then the two extra ones.
 */
using System;
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemTitleElement
{
    public class Source : FontAttributes
    {
        public enum SourceType_Source
        {
            BOOKNAME_PROBLEMNO = 1,
            QUESTION_ORIGIN = 2,
        };

        public Source() : base()
        {
            this.Visible = null;
            this.SourceType = null;
        }

        public bool? Visible;
        public SourceType_Source? SourceType;

        public override XElement GetXMLElement(string name)
        {
            XElement element = base.GetXMLElement(name);

            element.Add(Visible == null ? null : new XAttribute("Visible", Visible));
            // The enum is cast to int, so the attribute holds the number rather than the member
            // name, and SetXMLElement reads it back as an int.
            element.Add(SourceType == null ? null : new XAttribute("SourceType", (int)SourceType));

            return element;
        }

        public override void SetXMLElement(XElement element)
        {
            if (element == null)
                return;

            base.SetXMLElement(element);
            this.Visible = GetAttributeBoolValue(element.Attribute("Visible"));
            // The int is cast without checking it against the enum, so an attribute of 7 yields a
            // SourceType of 7 that matches no named member. A missing or non-numeric attribute
            // yields null.
            this.SourceType = (SourceType_Source?)GetAttributeIntValue(element.Attribute("SourceType"));

            return;
        }

    }

}
