/*
 * Keeps an ordered list of ProblemBase entries, handled as Problem or Break, and maps it to a
 * named element whose children are Problem and Break elements in list order. Writing chooses the
 * concrete type by each item's Tag string. Reading chooses it by the child element name, builds a
 * new object and appends it. List access, enumeration and the XML methods all share the one
 * private list.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement
{
    public class ProblemsCollection : XMLElement, IEnumerable<ProblemBase>
    {

        private List<ProblemBase> _Items = new List<ProblemBase>();

        /// <summary>
        /// Returns the live list, so changes made through it are seen by Count, the indexer and
        /// serialisation.
        /// </summary>
        public List<ProblemBase> Items
        {
            get { return _Items; }
        }

        public ProblemBase this[int index]
        {
            get { return _Items[index]; }
        }

        public int Count
        {
            get { return _Items.Count; }
        }

        /// <summary>
        /// Duplicates are accepted, and the order of Add calls is the order written to XML.
        /// </summary>
        public void Add(ProblemBase item)
        {
            _Items.Add(item);
            return;
        }

        public bool Remove(ProblemBase item)
        {
            return _Items.Remove(item);
        }

        public void Clear()
        {
            _Items.Clear();
            return;
        }

        /// <summary>
        /// Iterates the list lazily through yield, so adding or removing items while enumerating
        /// makes List throw InvalidOperationException on the next step.
        /// </summary>
        public IEnumerator<ProblemBase> GetEnumerator()
        {
            foreach (var value in _Items)
            {
                yield return value;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public override XElement GetXMLElement(string name)
        {
            // An empty collection returns null, and a parent that passes this result to
            // XContainer.Add writes no element at all.
            if (Count == 0)
                return null;

            XElement element = new XElement(name);

            foreach (var item in _Items)
            {
                // Tag decides the cast, so an item's Tag must match its runtime type. An item
                // whose Tag is neither value is skipped without error.
                if (item.Tag == "Problem")
                {
                    Problem itemElm = (Problem)item;
                    element.Add(itemElm.GetXMLElement("Problem"));
                }
                else if (item.Tag == "Break")
                {
                    Break itemElm = (Break)item;
                    element.Add(itemElm.GetXMLElement("Break"));
                }
            }

            return element;
        }

        public override void SetXMLElement(XElement element)
        {
            if (element == null)
                return;

            // New items are appended to whatever the list already holds; call Clear first to
            // replace the contents instead of extending them.
            foreach (var itemElement in element.Elements())
            {
                ProblemBase item = null;

                if (itemElement.Name == "Problem")
                {
                    item = new Problem();
                    ((Problem)item).SetXMLElement(itemElement);
                }
                else if (itemElement.Name == "Break")
                {
                    item = new Break();
                    ((Break)item).SetXMLElement(itemElement);
                }

                Add(item);
            }
            return;
        }


    }
}
