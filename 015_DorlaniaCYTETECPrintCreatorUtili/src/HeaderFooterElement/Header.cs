/*
 * Keeps an ordered list of header-file entries and converts it to and from XML, where each entry
 * is a "Header" element inside one "Headers" element. Each Header stores a file name and an
 * optional page number as attributes. The collection's GetXMLElement builds each child by calling
 * Header.GetXMLElement. Its SetXMLElement creates a fresh Header for each child, fills it from
 * that child, and appends it to the list. Entries already in the list are kept, so the loaded
 * entries follow them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Collections;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.HeaderFooterElement
{
    /// <summary>
    /// ヘッダファイルのコレクションを格納します。
    /// </summary>
    public class HeaderCollection : XMLElement, IEnumerable<Header>
    {
        /// <summary>
        /// ヘッダファイルの一覧を取得、設定します。
        /// </summary>
        public List<Header> Items
        {
            // Returns the collection's own list rather than a copy, so adding or removing through
            // Items changes the collection directly.
            get { return _Items; }
        }

        /// <summary>
        /// 指定したインデックスのヘッダファイルの情報を取得します。
        /// </summary>
        public Header this[int index]
        {
            // An index outside 0 to Count-1 makes the list throw ArgumentOutOfRangeException.
            get { return _Items[index]; }
        }

        /// <summary>
        /// ヘッダファイルの数を取得します。
        /// </summary>
        public int Count
        {
            get { return _Items.Count; }
        }

        /// <summary>
        /// ヘッダファイルを追加します。
        /// </summary>
        public void Add(Header item)
        {
            _Items.Add(item);
        }

        /// <summary>
        /// ヘッダファイルを削除します。
        /// </summary>
        public bool Remove(Header item)
        {
            // Removes only the first matching entry and returns false when the item is not in the
            // list.
            return _Items.Remove(item);
        }

        /// <summary>
        /// ヘッダファイルをすべて削除します。
        /// </summary>
        public void Clear()
        {
            _Items.Clear();
        }

        /// <summary>
        /// ヘッダーコレクションに対して繰り返し処理を適用します。　（コレクションを反復します。）
        /// </summary>
        public IEnumerator<Header> GetEnumerator()
        {
            // Entries are yielded one at a time from the live list, so changing the list while a
            // loop is still running makes List throw InvalidOperationException.
            foreach (Header item in _Items)
                yield return item;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator hands back the generic iterator, so foreach works on both
            // interfaces.
            return GetEnumerator();
        }

        /// <summary>
        /// XMLエレメントを作成します。
        /// </summary>
        public override XElement GetXMLElement(string name)
        {
            // An empty collection gives null, and XElement.Add ignores null, so Print.Save then
            // writes no Headers element at all.
            if (Count == 0)
                return null;

            // The element is always named "Headers", whatever name is passed in, because
            // Print.Load looks the element up by that name.
            XElement element = new XElement("Headers");
            foreach (Header item in _Items)
                element.Add(item.GetXMLElement("Header"));
            return element;
        }

        /// <summary>
        /// XMLエレメントを取得します。
        /// </summary>
        public override void SetXMLElement(XElement element)
        {
            if (element == null)
                return;

            // Only direct children named "Header" are read, and any other child is ignored.
            var items = element.Elements("Header");
            if (items == null)
                return;

            foreach (var item in items)
            {
                // Each child starts from a new Header with the defaults File "" and PageNo 0
                // before its attributes are applied.
                Header header = new Header();
                header.SetXMLElement(item);
                Add(header);
            }
        }

        // ヘッダ
        private List<Header> _Items = new List<Header>();
    }

    /// <summary>
    /// ヘッダファイルの情報を格納します。
    /// </summary>
    public class Header : XMLElement
    {

        /// <summary>
        /// ファイル名を取得、設定します。
        /// </summary>
        public string File = "";

        /// <summary>
        /// ページを取得、設定します。
        /// </summary>
        public ushort? PageNo = (ushort)0;

        /// <summary>
        /// XMLエレメントを作成します。
        /// </summary>
        public override XElement GetXMLElement(string name)
        {
            XElement element = new XElement(name);
            // XElement.Add ignores null, so a null File writes no File attribute.
            element.Add(File == null ? null : new XAttribute("File", File));
            // PageNo starts at 0, but a loaded header with no PageNo attribute becomes null, and
            // then no PageNo attribute is written.
            if (PageNo.HasValue)
                element.Add(new XAttribute("PageNo", PageNo.Value));
            return element;
        }

        /// <summary>
        /// XMLエレメントを取得します。
        /// </summary>
        public override void SetXMLElement(XElement element)
        {
            if (element == null)
                return;

            // Both values are converted by helpers inherited from XMLElement, which replace the
            // defaults set on the fields.
            File = GetAttributeStringValue(element.Attribute("File"));
            PageNo = GetAttributeUShortValue(element.Attribute("PageNo"));
        }
    }
}
