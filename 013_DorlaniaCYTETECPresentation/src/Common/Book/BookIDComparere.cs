/*
 * Treats two XElement nodes as equal when their "id" attribute strings match, and hashes by that
 * same string, so LINQ grouping or distinct operations merge elements that share an id.
 */
using System.Xml.Linq;
using System.Collections.Generic;

namespace Dorlania.CYTETEC.Presentation.Common.Book
{
    public class BookIDComparere : EqualityComparer<XElement>
    {
        //GroupByの比較方法変更のため、このクラスを追加
        public override bool Equals(XElement bookElement1, XElement bookElement2)
        {
            // Both elements must carry an id attribute, because the Value of each is read directly
            // and the strings are compared ordinally and case-sensitively.
            if (bookElement1.Attribute("id").Value == bookElement2.Attribute("id").Value)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode(XElement bookElement)
        {
            return bookElement.Attribute("id").Value.GetHashCode();
        }       
    }
}
