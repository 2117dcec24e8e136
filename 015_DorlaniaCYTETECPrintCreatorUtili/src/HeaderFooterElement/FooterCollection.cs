/*
 * Serializes an ordered list of Footer entries as a container element with one Footer child per
 * entry, each carrying File and PageNo attributes. Writing emits the entries in list order.
 * Reading appends one Footer for each child in document order, so the order survives a round trip.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.HeaderFooterElement
{
    public class FooterCollection : XMLElement, IEnumerable<Footer>
    {
        private List<Footer> _Items = new List<Footer>();
        /// <summary>
        /// Returns the live list, so changes made through it affect what is written.
        /// </summary>
        public List<Footer> Items { get { return _Items; } }
        public Footer this[int index] { get { return _Items[index]; } }
        public int Count { get { return _Items.Count; } }
        public void Add(Footer item) { _Items.Add(item); }
        public bool Remove(Footer item) { return _Items.Remove(item); }
        public void Clear() { _Items.Clear(); }
        public IEnumerator<Footer> GetEnumerator()
        {
            // Iterates the list directly, so adding or removing items during a foreach throws from
            // List's enumerator.
            foreach (var item in _Items) { yield return item; }
        }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public override XElement GetXMLElement(string name)
        {
            // An empty collection yields null rather than an empty element. XElement.Add ignores
            // null, so a parent that adds this result writes nothing.
            if (Count == 0) { return null; }
            var rtnEle = new XElement(name);
            foreach (var item in _Items)
                rtnEle.Add(item.GetXMLElement("Footer"));
            return rtnEle;
        }
        public override void SetXMLElement(XElement element)
        {
            if (element == null) { return; }
            var itemEles = element.Elements("Footer");
            if (itemEles == null) { return; }
            foreach (var itemEle in itemEles)
            {
                var item = new Footer();
                item.SetXMLElement(itemEle);
                // Items are appended without clearing, so reading into a filled collection keeps
                // the old entries as well.
                Add(item);
            }
        }
    }
    
    public class Footer: XMLElement
    {
        public string File;
        public ushort? PageNo;
        public Footer()
        {
            File = "";
            // With these defaults, a new Footer writes File="" and PageNo="0".
            PageNo = 0;
        }

        // XMLへの出力
        public override XElement GetXMLElement(string name)
        {
            var rtnEle = new XElement(name);
            // Adding null does nothing in LINQ to XML, so a null File leaves out the attribute.
            rtnEle.Add(File == null ? null : new XAttribute(nameof(File), File));
            if (PageNo != null) { rtnEle.Add(new XAttribute(nameof(PageNo), PageNo)); }
            return rtnEle;
        }
        //XMLの読み込み
        public override void SetXMLElement(XElement element)
        {
            if (element == null) { return; }
            // Both fields are overwritten from the element, replacing the constructor defaults.
            File = GetAttributeStringValue(element.Attribute(nameof(File)));
            PageNo = GetAttributeUShortValue(element.Attribute(nameof(PageNo)));
        }
    }
}
