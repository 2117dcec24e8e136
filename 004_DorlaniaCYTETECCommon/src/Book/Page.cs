/*
 * Reads an XML index file and returns the highest pageno among its index/book/page elements, or
 * null when the path is blank, the file or elements are missing, or anything fails.
 */
namespace Dorlania.CYTETEC.Common.Book
{
    using Dorlania.CYTETEC.Common;
    using System;
    using System.Linq;
    using System.Xml.Linq;

    public static class Page
    {
        public static int? GetLastPage(string XMLFilePath)
        {
            int? indexLastPage = null;
            try
            {
                if (string.IsNullOrWhiteSpace(XMLFilePath))
                {
                    return null;
                }

                if (!System.IO.File.Exists(XMLFilePath))
                {
                    return indexLastPage;
                }

                var xml = XDocument.Load(XMLFilePath);
                var xmlRoot = xml.Element("index");
                if (xmlRoot == null)
                {
                    return null;
                }

                var xmlBook = xmlRoot.Element("book");
                if (xmlBook == null)
                {
                    return null;
                }

                var xmlPages = xmlBook.Elements("page");

                // Pages with a blank pageno are skipped. If none remain, Max throws on the empty
                // sequence, and that, like a non-numeric pageno, is caught below and gives null.
                // Example: pageno 3, 10 and 7 give 10.
                var lastPage = xmlPages.Where(page => !string.IsNullOrWhiteSpace((string)page.Attribute("pageno"))).Select(page => int.Parse((string)page.Attribute("pageno"))).Max();
                return lastPage;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
