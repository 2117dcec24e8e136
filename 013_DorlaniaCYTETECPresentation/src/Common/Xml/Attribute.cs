/*
 * Sets one attribute on the first element with the given name found anywhere in an XML document,
 * creating that element under the root when none exists.
 */
using System;
using System.Xml;

namespace Dorlania.CYTETEC.Presentation.Common.Xml
{
    public class Attribute
    {
        public static void WriteAttributeData(XmlDocument targetDocument, string targetElementName, string targetAttributeName, string setData, string defSetData = "")
        {
            if(string.IsNullOrEmpty(defSetData))
            {
                defSetData = setData;
            }
            // The "//" XPath matches at any depth and returns only the first match. When there is
            // no match, the new element holds setData, or defSetData when setData is null.
            XmlElement targetElement = targetDocument.SelectSingleNode("//" + targetElementName) as XmlElement;
            if (targetElement != null)
            {
                targetElement.SetAttribute(targetAttributeName, setData);
            }
            else
            {
                XmlElement newElement = targetDocument.CreateElement(targetElementName);
                newElement.SetAttribute(targetAttributeName, (setData ?? defSetData));
                targetDocument.DocumentElement.AppendChild(newElement);
            }
        }
    }
}
