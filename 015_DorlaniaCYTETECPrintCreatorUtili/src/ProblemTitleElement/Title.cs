/*
 * Adds a nullable Visible flag to the font settings. The flag is written after the base font
 * attributes on the same element and read back as a boolean.
 */
using System;
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemTitleElement
{
    public class Title : FontAttributes
    {
        public Title() : base()
        {
            this.Visible = null;
        }

        public bool? Visible;

        public override XElement GetXMLElement(string name)
        {
            XElement element = base.GetXMLElement(name);

            // This has the same effect as the conditional Add used elsewhere: with Visible null,
            // no attribute is written.
            if (Visible.HasValue)
                element.Add(new XAttribute("Visible", Visible.Value));

            return element;
        }

        public override void SetXMLElement(XElement element)
        {
            if (element == null)
                return;

            base.SetXMLElement(element);
            this.Visible = GetAttributeBoolValue(element.Attribute("Visible"));

            return;
        }

    }

}
