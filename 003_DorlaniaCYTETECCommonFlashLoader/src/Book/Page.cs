/*
 * Looks up page entries in an index XML document (index/book/page elements with no, pageno,
 * position, filename, contentid and title attributes) and extracts the chosen page files from a
 * ZIP archive into a temporary folder. GetPageData finds every page element sharing a spread
 * number, then GetPageDataFromElements routes each one to the left or right outputs by its
 * position attribute. A side with no file gets the name "blank" and page number -1000. GetSpreadNo
 * maps a pageno back to its spread number. CreatePagePath opens the archive, finds each page's
 * entry by its base name and extracts it; a side with no entry gets a blank folder path, and on
 * failure both names become null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace Dorlania.CYTETEC.Common.FlashLoader.Book
{
    public static class Page
    {
        /// <summary>
        /// Overload for callers that do not need content IDs or titles. It clears both file names
        /// first, so a side missing from the spread falls back to "blank". Page numbers are not
        /// reset, so a side that has a file but no pageno attribute keeps the caller's value.
        /// </summary>
        public static bool GetPageData(XDocument fileListDocument,
            ref string leftPageFile, ref int leftPageNo, ref string rightPageFile,
            ref int rightPageNo, int searchSpreadNo)
        {
            rightPageFile = "";
            leftPageFile = "";
            var pageData = GetPageElementsFromSpreadNo(fileListDocument, searchSpreadNo);
            if (pageData == null) return false;

            // These locals exist only to fill the ref parameters of the full overload and are
            // discarded afterwards.
            string _leftContentID = "";
            string _leftTitle = "";
            string _rightContentID = "";
            string _rightTitle = "";
            return GetPageDataFromElements(pageData, ref leftPageFile, ref leftPageNo,
                ref rightPageFile, ref rightPageNo, ref _leftContentID, ref _leftTitle, ref _rightContentID, ref _rightTitle);
        }

        public static bool GetPageData(XDocument fileListDocument, ref string leftPageFile, ref int leftPageNo, ref string rightPageFile, ref int rightPageNo, ref string leftContentID,
              ref string leftTitle, ref string rightContentID, ref string rightTitle, int searchSpreadNo)
        {
            rightPageFile = "";
            leftPageFile = "";
            var pageData = GetPageElementsFromSpreadNo(fileListDocument, searchSpreadNo);
            // A null result covers three cases: a spread number below 1, a null document, or no
            // matching page.
            if (pageData == null) return false;

            return GetPageDataFromElements(pageData, ref leftPageFile, ref leftPageNo,
                ref rightPageFile, ref rightPageNo, ref leftContentID, ref leftTitle, ref rightContentID, ref rightTitle);
        }

        /// <summary>
        /// When several elements share a position, the later one overwrites the earlier. Elements
        /// with no position, or with any value other than "left" or "right", are ignored. Called
        /// directly, file names are not cleared first, so a non-empty name passed in survives when
        /// no element sets it. The method always returns true, and Int32.Parse throws on a
        /// non-numeric pageno.
        /// </summary>
        public static bool GetPageDataFromElements(IEnumerable<XElement> pageData, ref string leftPageFile, ref int leftPageNo,
            ref string rightPageFile, ref int rightPageNo, ref string leftContentID, ref string leftTitle, ref string rightContentID, ref string rightTitle)
        {
            foreach (XElement element in pageData)
            {
                var position = element.Attribute("position");

                if (position != null)
                {
                    if (position.Value == "left")
                    {
                        var filename = element.Attribute("filename");
                        if (filename != null) leftPageFile = filename.Value;

                        var pageno = element.Attribute("pageno");
                        if (pageno != null) leftPageNo = Int32.Parse(pageno.Value);

                        // The explicit string conversion of a missing XAttribute yields null, so
                        // an absent contentid or title overwrites the output with null rather than
                        // keeping the old value.
                        leftContentID = (string)element.Attribute("contentid");
                        leftTitle = (string)element.Attribute("title");
                    }
                    else if (position.Value == "right")
                    {
                        var filename = element.Attribute("filename");
                        if (filename != null) rightPageFile = filename.Value;

                        var pageno = element.Attribute("pageno");
                        if (pageno != null) rightPageNo = Int32.Parse(pageno.Value);

                        rightContentID = (string)element.Attribute("contentid");
                        rightTitle = (string)element.Attribute("title");
                    }
                }
            }

            // Example: a spread with only a left element (filename "p001", pageno 1), entered with
            // empty names, ends as left "p001"/1 and right "blank"/-1000.
            if (String.IsNullOrEmpty(rightPageFile))
            {
                rightPageFile = "blank";
                rightPageNo = -1000;
            }

            if (String.IsNullOrEmpty(leftPageFile))
            {
                leftPageFile = "blank";
                leftPageNo = -1000;
            }

            return true;
        }

        /// <summary>
        /// Returns null instead of an empty sequence, so callers test for null. The query is
        /// deferred: Count() runs it here, and the caller's foreach runs it again. A page without a
        /// numeric "no" attribute, or a missing index element, throws from this Count() call.
        /// </summary>
        public static IEnumerable<XElement> GetPageElementsFromSpreadNo(XDocument fileListDocument, int searchSpreadNo)
        {
            if (searchSpreadNo < 1) return null;

            if (fileListDocument == null) return null;

            var pageData = from target in fileListDocument.Element("index").Elements("book").Elements("page")
                           where int.Parse(target.Attribute("no").Value) == searchSpreadNo
                           select target;

            if (pageData.Count() < 1) return null;

            return pageData;
        }

        public static XElement GetPageElementFromNo(XDocument fileListDocument, int no)
        {
            // Unlike the spread lookup, 0 is accepted here; the first matching element or null is
            // returned.
            if (no < 0) return null;
            if (fileListDocument == null) return null;
            return (from target in fileListDocument.Element("index").Elements("book").Elements("page")
                    where int.Parse(target.Attribute("no").Value) == no
                    select target).FirstOrDefault();
        }

        /// <summary>
        /// Finds the first page whose pageno equals pageNo and returns its "no" attribute. Example:
        /// a page with pageno="5" and no="3" gives 3. The result is 0 when nothing matches, when
        /// "no" is missing or empty, or when any exception is thrown, such as a page lacking
        /// pageno, since every page is parsed while Count() runs.
        /// </summary>
        public static int GetSpreadNo(XDocument fileListDocument, int pageNo)
        {
            int no = 0;

            try
            {
                var pages = from target in fileListDocument.Element("index").Elements("book").Elements("page")
                            where int.Parse(target.Attribute("pageno").Value) == pageNo
                            select target;

                XElement findPage = null;
                if (pages.Count() > 0) findPage = pages.First();

                if (findPage != null)
                {
                    var attribute = findPage.Attribute("no");
                    if (attribute != null && !string.IsNullOrEmpty(attribute.Value)) no = int.Parse(attribute.Value);
                }
            }
            catch
            {
                return 0;
            }

            return no;
        }

        //ページデータファイルから該当ページファイルをキャッシュに置き、Flashから見れるようフルパスを返す。
        public static bool CreatePagePath(string pageDataPath, string extractTempPath,
            ref string leftPageName, ref string rightPageName)
        {
            // This is a static, process-wide SharpZipLib setting, so entry names in every ZipFile
            // opened afterwards are decoded as Shift_JIS, which the name match in getZipEntry
            // relies on.
            ICSharpCode.SharpZipLib.Zip.ZipStrings.CodePage = Encoding.GetEncoding("shift_jis").CodePage;
            bool success = true;
            try
            {
                using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(pageDataPath))
                {
                    zip.Password = "ZIP_PASSWORD_PLACEHOLDER";
                    // The blank fallback path is built from the calling assembly's directory plus
                    // "../../Data" and "blank", not from the archive or the temp folder.
                    string assemblyLocationDir = System.IO.Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);
                    string blankFolderPackage = Dorlania.CYTETEC.Common.IO.Path.CombinePath(
                        true, assemblyLocationDir, "../../Data", "blank");

                    // This early return leaves both ref names exactly as the caller passed them.
                    if (string.IsNullOrEmpty(blankFolderPackage)) return false;

                    //左ページ
                    var leftEntry = getZipEntry(zip, leftPageName);
                    // A page missing from the archive is not a failure; that side simply shows the
                    // blank folder.
                    if (leftEntry == null)
                    {
                        leftPageName = blankFolderPackage;
                    }
                    else
                    {
                        leftPageName = extract(zip, leftEntry, extractTempPath);
                        // extract returns null when the entry would land outside extractTempPath,
                        // which marks the whole call as failed.
                        if (string.IsNullOrEmpty(leftPageName)) success = false;
                    }

                    //右ページ
                    var rightEntry = getZipEntry(zip, rightPageName);
                    if (rightEntry == null)
                    {
                        rightPageName = blankFolderPackage;
                    }
                    else
                    {
                        rightPageName = extract(zip, rightEntry, extractTempPath);
                        if (string.IsNullOrEmpty(rightPageName)) success = false;
                    }
                }
            }
            catch
            {
                // Any exception from opening, reading or writing ends here and is reported only
                // through the false result.
                success = false;
            }

            // Both names are nulled even if one side was extracted, so the caller never gets a
            // half result. Files already written stay on disk.
            if (!success)
            {
                leftPageName = null;
                rightPageName = null;
            }

            return success;
        }

        /// <summary>
        /// Linear scan in which the first match wins. GetFileNameWithoutExtension drops both the
        /// folder part of entry.Name and the extension, so "p001" matches "dir/P001.xyz",
        /// case-insensitively under the current culture.
        /// </summary>
        private static ICSharpCode.SharpZipLib.Zip.ZipEntry getZipEntry(
            ICSharpCode.SharpZipLib.Zip.ZipFile zip, string fileName)
        {
            if (zip == null) return null;

            foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry entry in zip)
            {
                if (string.Equals(System.IO.Path.GetFileNameWithoutExtension(entry.Name),
                    fileName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return entry;
                }
            }

            return null;
        }

        /// <summary>
        /// Writes the entry under extractTempPath, keeping its internal folder structure.
        /// File.Create truncates any existing file of the same name.
        /// </summary>
        private static string extract(ICSharpCode.SharpZipLib.Zip.ZipFile zip,
            ICSharpCode.SharpZipLib.Zip.ZipEntry entry, string extractTempPath)
        {
            if (zip == null || entry == null) return null;

            //文字コードはZIPファイルに依存
            string newFilePath = System.IO.Path.Combine(extractTempPath, entry.Name);

            // Both paths are made absolute. The target must start with the base plus a trailing
            // separator, so an entry named "../x" is rejected. The separator also stops
            // "C:\tmp2\a" from passing for base "C:\tmp". An empty temp path means the current
            // directory, matching how Combine leaves entry.Name relative.
            string basePath = System.IO.Path.GetFullPath(
                string.IsNullOrEmpty(extractTempPath) ? "." : extractTempPath);
            if (!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                basePath += System.IO.Path.DirectorySeparatorChar;
            }
            string fullFilePath = System.IO.Path.GetFullPath(newFilePath);
            if (!fullFilePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase)) return null;

            string directory = System.IO.Path.GetDirectoryName(newFilePath);
            if (!System.IO.Directory.Exists(directory))
            {
                // Creates any nested folders the entry path needs before the file is written.
                System.IO.Directory.CreateDirectory(directory);
            }

            using (System.IO.Stream s = zip.GetInputStream(entry))
            using (System.IO.FileStream fs = System.IO.File.Create(newFilePath))
            {
                s.CopyTo(fs);
            }

            if (!System.IO.File.Exists(newFilePath)) return null;

            // Returns the combined path, not the full one, so it stays relative when
            // extractTempPath is relative.
            return newFilePath;
        }
    }
}
