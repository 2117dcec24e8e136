/*
 * Maps the paper size, and the page direction with its column count, to two integer attributes of
 * one XML element and back.
 */
using System;
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintStyleElement
{
    /// <summary>
    /// 用紙情報のXML
    /// </summary>
    public class Paper : XMLElement
    {
        /// <summary>
        /// The Size attribute stores the int values, not the names, so A4 is written as 2.
        /// </summary>
        public enum Size_Paper
        {
            B5 = 1,
            A4 = 2,
            B4 = 3,
            A3 = 4
        }

        /// <summary>
        /// Stored the same way in the DirectionAndColumns attribute; for example, HORIZONTAL_2STEP
        /// is written as 5.
        /// </summary>
        public enum DirectionAndColumns_Paper
        {
            VERTICAL_1STEP = 1,
            VERTICAL_1STEP_2PAGE = 2,
            VERTICAL_2STEP = 3,
            HORIZONTAL_1STEP = 4,
            HORIZONTAL_2STEP = 5,
            HORIZONTAL_3STEP = 6,
        }

        /// <summary>
        /// Both values start as null, and GetXMLElement leaves a null value out.
        /// </summary>
        public Size_Paper? Size = null;

        public DirectionAndColumns_Paper? DirectionAndColumns = null;

        public Paper() : base()
        {
        }

        public override XElement GetXMLElement(string name)
        {
            XElement element = new XElement(name);
            element.Add(Size == null ? null : new XAttribute("Size", (int)Size));
            element.Add(DirectionAndColumns == null ? null : new XAttribute("DirectionAndColumns", (int)DirectionAndColumns));
            return element;
        }

        /// <summary>
        /// Reading casts each number to the enum without checking it, so an unknown number such as
        /// 9 is kept as it is. A null element changes nothing.
        /// </summary>
        public override void SetXMLElement(XElement element)
        {
            if (element == null)
            {
                return;
            }
            this.Size = (Size_Paper?)GetAttributeIntValue(element.Attribute("Size"));
            this.DirectionAndColumns = (DirectionAndColumns_Paper?)GetAttributeIntValue(element.Attribute("DirectionAndColumns"));
        }
    }
}
