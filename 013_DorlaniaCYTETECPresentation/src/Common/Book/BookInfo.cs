/*
 * Reads book metadata from the presentation.xml file in the install data folder, and rewrites XML
 * files between two ways of naming a book. The constructor looks up a book by id and keeps the
 * first match whose grandparent package element the installed-package check reports as available.
 * It fills the properties from that match, and HasValue marks success. GetBookIdFromBookInfo
 * parses a comma-separated name, subject, directory and optional package id, finds the matching
 * book element and passes its id to the constructor. ConvertFileBookInfoToBookId and
 * AddBookInfoFromBookId rewrite a file in place between those strings and bookid values, and
 * restore a temporary copy if anything throws.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;

using Dorlania.CYTETEC.Common.Package;

using IOUtility = Dorlania.CYTETEC.Common.IO.Path;
using Dorlania.CYTETEC.Presentation.Common.Check;

namespace Dorlania.CYTETEC.Presentation.Common.Book {
    /// <summary>
    /// 書籍の情報
    /// </summary>
    public class BookInfo {
        #region プロパティ

        /// <summary>
        /// 書籍ID
        /// </summary>
        public string BookId { get; private set; }

        /// <summary>
        /// 書籍名
        /// </summary>
        public string BookName { get; private set; }

        /// <summary>
        /// 書籍紐付け時の科目名
        /// </summary>
        public string BookSubject { get; private set; }

        /// <summary>
        /// 書籍紐付け時のディレクトリ
        /// </summary>
        public string BookDirectory { get; private set; }

        /// <summary>
        /// 書籍の場所に関するわかりやすい名前
        /// </summary>
        public string BookDirectoryName { get; private set; }

        /// <summary>
        /// 系列情報
        /// </summary>
        public string SeriesId { get; private set; }

        /// <summary>
        /// パッケージID
        /// </summary>
        public string PackageId { get; private set; }

        /// <summary>
        /// 本文ページ数
        /// </summary>
        public int ContentPageNo { get; private set; }

        /// <summary>
        /// 有効な値を持っているか
        /// </summary>
        public bool HasValue { get; private set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="bookId">書籍ID</param>
        public BookInfo(string bookId) {
            // HasValue becomes true only at the end of the full success path; the outer catch
            // swallows every exception, so callers must test HasValue instead of expecting an
            // exception.
            this.HasValue = false;

            this.BookId = bookId;

            string presentationXmlPath = IOUtility.CombinePath(true, InitializePresentation.InstallDataPath, "presentation.xml");

            // This only guards against an empty combined path; a missing file shows up as a Load
            // exception, which the catch below swallows.
            if (!string.IsNullOrEmpty(presentationXmlPath)) {
                XmlDocument presentationXml = new XmlDocument();
                // With a null XmlResolver the loader does not fetch external DTDs or entities
                // while reading the file.
                presentationXml.XmlResolver = null;

                try {
                    presentationXml.Load(presentationXmlPath);

                    // The id goes inside a double-quoted XPath literal, so an id that contains a
                    // double quote makes the expression invalid, SelectNodes throws, and HasValue
                    // stays false.
                    XmlNodeList bookNodeList = presentationXml.SelectNodes("//book[@id=\"" + this.BookId + "\"]");
                    if (bookNodeList != null) {
                        InstPackage installedPackage = InstallCheck.CreateInstPackage(null);
                        // Each book is paired with its grandparent element (book, parent,
                        // package). Pairs pass only when that element exists and the installed
                        // package reports its id available. The first passing book in document
                        // order wins, so for an id that appears under two packages the earlier
                        // available one is used.
                        XmlElement xEBook = bookNodeList.Cast<XmlElement>().Select(bookElement => new { bookElement = bookElement, packageElement = bookElement.SelectSingleNode("../..") as XmlElement })
                            .Where(b => b.packageElement != null && installedPackage.IsAvailable(b.packageElement.GetAttribute("id")))
                            .Select(b => b.bookElement)
                            .FirstOrDefault();
                        if (xEBook != null) {
                            this.BookName = xEBook.GetAttribute("name");
                            this.SeriesId = xEBook.GetAttribute("series");
                            this.BookSubject = xEBook.GetAttribute("subject");
                            this.BookDirectory = xEBook.GetAttribute("directory");

                            // The friendly name is the subject followed by the last segment of the
                            // directory; subject Math with directory C:\Books\Algebra gives
                            // MathAlgebra. With an empty subject the property starts as null, and
                            // += yields only the segment name.
                            if (!string.IsNullOrEmpty(this.BookSubject)) {
                                this.BookDirectoryName = this.BookSubject;
                            }
                            // If DirectoryInfo rejects the directory attribute (an empty string,
                            // for example), the friendly name falls back to the book name and
                            // replaces any subject already set.
                            try {
                                DirectoryInfo di = new DirectoryInfo(this.BookDirectory);
                                this.BookDirectoryName += di.Name;
                            }
                            catch {
                                this.BookDirectoryName = this.BookName;
                            }
                            string contentPageNoString = xEBook.GetAttribute("contentpageno");
                            // -1 means the attribute is missing or not an integer; "12" gives 12,
                            // while "abc" leaves -1.
                            this.ContentPageNo = -1;
                            if (!string.IsNullOrEmpty(contentPageNoString)) {
                                int w;
                                if (int.TryParse(contentPageNoString, out w)) {
                                    this.ContentPageNo = w;
                                }
                            }
                            // The package id comes from the same grandparent element that passed
                            // the availability filter above.
                            XmlElement packageElement = xEBook.SelectSingleNode("../..") as XmlElement;
                            if (packageElement != null) {
                                this.PackageId = packageElement.GetAttribute("id");
                            }
                            this.HasValue = true;
                        }
                    }
                }
                catch {
                }
            }
        }

        #endregion

        #region GetBookIdFromBookInfo
        /// <summary>
        /// 書籍情報から書籍IDを取得
        /// </summary>
        /// <param name="bookInfo"></param>
        /// <returns></returns>
        public static BookInfo GetBookIdFromBookInfo(string bookInfo) {

            // The input has the form Name,Subject,Directory[,PackageId] and is split on plain
            // commas, so a field containing a comma shifts the later fields; fewer than three
            // parts returns null.
            if (!string.IsNullOrEmpty(bookInfo)) {
                string[] bookInfos = bookInfo.Split(',');

                if (bookInfos.Length >= 3) {
                    string IkName = bookInfos[0];
                    string IkSubject = bookInfos[1];
                    string IkDirecroty = bookInfos[2];

                    // The fourth field is optional, and any fields after it are ignored.
                    string bookPackageId = bookInfos.Length < 4 ? "" : bookInfos[3];

                    string presentationXmlPath = IOUtility.CombinePath(true, InitializePresentation.InstallDataPath, "presentation.xml");

                    if (!string.IsNullOrEmpty(presentationXmlPath)) {
                        XmlDocument presentationXml = new XmlDocument();
                        presentationXml.XmlResolver = null;


                        try {
                            presentationXml.Load(presentationXmlPath);

                            XmlElement releaseElement;
                            // A package id restricts the search to that package element's subtree;
                            // without one, the whole document is searched from its root.
                            if (!string.IsNullOrEmpty(bookPackageId)) {
                                releaseElement = presentationXml.SelectSingleNode("//package[@id=\"" + bookPackageId + "\"]") as XmlElement;
                            }
                            else {
                                releaseElement = presentationXml.DocumentElement;
                            }

                            // A package id that matches no package element leaves this null, and
                            // the method returns null without retrying a document-wide search.
                            if (releaseElement != null) {
                                string strName = "[@name=\"" + IkName + "\"]";
                                string strSubject = "[@subject=\"" + IkSubject + "\"]";
                                string strDirectory = "[@directory=\"" + IkDirecroty + "\"]";
                                // Name, subject and directory must all match exactly, and the
                                // first match in document order is used. The returned BookInfo
                                // then repeats the lookup by id with its availability filter, so
                                // it can still have HasValue false or come from another element
                                // with that id.
                                XmlElement xEBook = releaseElement.SelectSingleNode(".//book" + strName + strSubject + strDirectory) as XmlElement;
                                if (xEBook != null) {

                                    string bookId = xEBook.GetAttribute("id");
                                    if (!string.IsNullOrEmpty(bookId)) {
                                        return new BookInfo(bookId);
                                    }
                                }
                            }
                        }
                        catch {
                        }
                    }
                }
            }
            // Null covers every failure: empty or short input, no matching book, an empty id
            // attribute, or an exception while loading or querying.
            return null;
        }
        #endregion

        #region ConvertFileBookInfoToBookId
        /// <summary>
        /// ファイル内の書籍情報を書籍IDに置き換える
        /// </summary>
        /// <param name="tagetXmlFilePath"></param>
        /// <returns></returns>
        public static bool ConvertFileBookInfoToBookId(string tagetXmlFilePath) {
            FileInfo wFi = new FileInfo(tagetXmlFilePath);
            if (!wFi.Exists) {
                return false;
            }
            else {
                // The backup gets a random name in the target's own directory; it is deleted after
                // a successful save and copied back over the target on failure.
                string exceptionFilename = IOUtility.CombinePath(false, wFi.Directory.FullName, Path.GetRandomFileName());
                bool copied = false;

                try {
                    wFi.CopyTo(exceptionFilename, true);
                    // This flag tells the catch whether the backup is complete; if CopyTo itself
                    // failed, the partial file is only deleted and never restored.
                    copied = true;

                    XmlDocument wXD = new XmlDocument();
                    wXD.XmlResolver = null;
                    wXD.Load(wFi.FullName);

                    // First pass: each bookinfo attribute that resolves is replaced by a bookid
                    // attribute on the same element; entries that do not resolve stay as they are.
                    XmlNodeList bookInfoAttributeList = wXD.SelectNodes("//@bookinfo");
                    XmlElement parentElement = null;
                    foreach (XmlAttribute bookInfoAttribute in bookInfoAttributeList) {
                        parentElement = bookInfoAttribute.OwnerElement;
                        if (parentElement != null) {
                            string bookInfoValue = parentElement.GetAttribute("bookinfo");
                            BookInfo bookInfo = GetBookIdFromBookInfo(bookInfoValue);
                            if (bookInfo != null) {
                                parentElement.RemoveAttribute("bookinfo");
                                parentElement.SetAttribute("bookid", bookInfo.BookId);
                            }
                        }
                    }

                    // Second pass: each bookinfo element whose text resolves is swapped, in the
                    // same position, for a new bookid element holding the id; ToList copies the
                    // list first because the loop replaces nodes.
                    XmlNodeList bookInfoElementList = wXD.SelectNodes("//bookinfo");
                    foreach (XmlElement bookInfoElement in bookInfoElementList.Cast<XmlElement>().ToList()) {
                        BookInfo bookInfo = GetBookIdFromBookInfo(bookInfoElement.InnerText);
                        if (bookInfo != null) {
                            XmlElement bookIdElement = wXD.CreateElement("bookid");
                            bookIdElement.InnerText = bookInfo.BookId;
                            bookInfoElement.ParentNode.ReplaceChild(bookIdElement, bookInfoElement);
                        }
                    }

                    // The target is overwritten only after both passes; an exception here or
                    // earlier goes to the catch, which copies the backup back.
                    wXD.Save(wFi.FullName);

                    File.Delete(exceptionFilename);
                }
                catch {
                    if (File.Exists(exceptionFilename)) {
                        try {
                            if (copied) {
                                File.Copy(exceptionFilename, wFi.FullName, true);
                            }
                            File.Delete(exceptionFilename);
                        }
                        catch {

                        }
                    }
                    // False covers any exception in the conversion; errors during the restore or
                    // cleanup are ignored.
                    return false;
                }

                // True is returned even when the file had no bookinfo entries or none of them
                // resolved.
                return true;
            }
        }
        #endregion

        #region AddBookInfoFromBookId
        /// <summary>
        /// 書籍IDから書籍情報を付加・置話させる
        /// </summary>
        /// <param name="tagetXmlFilePath"></param>
        /// <returns></returns>
        public static bool AddBookInfoFromBookId(string tagetXmlFilePath) {
            FileInfo wFi = new FileInfo(tagetXmlFilePath);
            if (!wFi.Exists) {
                return false;
            }
            else {
                string exceptionFilename = IOUtility.CombinePath(false, wFi.Directory.FullName, Path.GetRandomFileName());
                bool copied = false;

                try {
                    wFi.CopyTo(exceptionFilename, true);
                    copied = true;

                    XmlDocument wXD = new XmlDocument();
                    wXD.XmlResolver = null;
                    wXD.Load(wFi.FullName);

                    // Each element with a bookid attribute gains a bookinfo attribute. The bookid
                    // itself is kept, and any existing bookinfo is overwritten. Ids with no
                    // available book are skipped.
                    XmlNodeList wXNL = wXD.SelectNodes("//@bookid");
                    XmlElement parentElement = null;
                    foreach (XmlAttribute bookIdAttribute in wXNL) {
                        parentElement = bookIdAttribute.OwnerElement;
                        if (parentElement != null) {
                            string bookId = parentElement.GetAttribute("bookid");
                            BookInfo bookInfo = new BookInfo(bookId);
                            if (bookInfo.HasValue) {
                                // This four-field string is the format GetBookIdFromBookInfo
                                // parses; name Algebra, subject Math, directory D and package P1
                                // give "Algebra,Math,D,P1".
                                string bookInfoValue = bookInfo.BookName + "," + bookInfo.BookSubject + "," + bookInfo.BookDirectory + "," + bookInfo.PackageId;
                                parentElement.SetAttribute("bookinfo", bookInfoValue);
                            }
                        }
                    }

                    wXD.Save(wFi.FullName);

                    File.Delete(exceptionFilename);
                }
                catch {
                    // On failure this follows the same restore-and-delete path as
                    // ConvertFileBookInfoToBookId.
                    if (File.Exists(exceptionFilename)) {
                        try {
                            if (copied) {
                                File.Copy(exceptionFilename, wFi.FullName, true);
                            }
                            File.Delete(exceptionFilename);
                        }
                        catch {

                        }
                    }
                    return false;
                }

                return true;
            }
        }
        #endregion
    }
}
