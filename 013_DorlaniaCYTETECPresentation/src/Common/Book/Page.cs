/*
 * Checks whether a page exists in a book, and collects linked book directories. ExistsPage
 * resolves the book's folder under the install data path, loads its book.xml and asks for the
 * spread number of the page. It returns null when the folder cannot be resolved or found, false
 * when no spread matches, and true otherwise. GetOtherBookLinkDatas reads AddPresenLinkDirList.xml
 * from the folder above the given path and keeps each listed directory that exists and whose
 * bookid gives a BookInfo with a value.
 */
using Dorlania.CYTETEC.Common;
using Dorlania.CYTETEC.Common.FlashLoader.Book;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.XPath;
using System.IO;


namespace Dorlania.CYTETEC.Presentation.Common.Book
{
    /// <summary>
    /// Bookに関するクラスです。
    /// </summary>
    public static class Page
    {
        /// <summary>
        /// 指定したBookに指定したページが存在するかチェックを行います。
        /// </summary>
        /// <param name="bookInformation">Bookの情報を格納したBookInformation。</param>
        /// <param name="pageNo">Bookのページ。</param>
        /// <returns>存在する場合はtrue、存在しない場合はfalse、判定できない場合はnullを返します</returns>
        public static bool? ExistsPage(BookInfo bookInformation, int pageNo)
        {
            DirectoryInfo di = new DirectoryInfo(bookInformation.BookDirectory);

            if (di != null)
            {
                string installDataPath = InitializePresentation.InstallDataPath;
                // The subject and directory are joined as plain strings, then leading backslashes
                // are trimmed. For example, an empty subject with directory "\Vol1" gives "Vol1".
                string targetPath = bookInformation.BookSubject + bookInformation.BookDirectory;
                targetPath = targetPath.TrimStart('\\');

                // Book.xmlのあるディレクトリをチェック
                string checkPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, installDataPath, targetPath);
                string fullchackPath = "";
                try
                {
                    // GetFullPath throws on a malformed path; that case is reported as null
                    // ("cannot tell") rather than false.
                    fullchackPath = System.IO.Path.GetFullPath(checkPath);
                }
                catch
                {
                    return null;
                }
                // A missing book folder also gives null, so callers can tell an unresolvable book
                // from a missing page.
                if (!Directory.Exists(fullchackPath))
                {
                    //目的のディレクトリがない場合はとりあえずnullを返しておく
                    return null;
                }

                // Book.xmlファイルの存在をチェック
                string bookPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, fullchackPath, "book.xml");
                if (!string.IsNullOrEmpty(bookPath))
                {
                    //チェック用XMLドキュメント
                    XDocument checkDoc = new System.Xml.Linq.XDocument();
                    checkDoc = XDocument.Load(bookPath);
                    int spreadNo = Dorlania.CYTETEC.Common.FlashLoader.Book.Page.GetSpreadNo(checkDoc, pageNo);
                    // A spread number below 1 means the page maps to no spread, so the page is
                    // reported as absent.
                    if (spreadNo < 1)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 指定した参照元書籍ディレクトリと同じ階層にあるAddPresenLinkDirList.xmlに格納されたパス
        /// </summary>
        /// <param name="originalBookLinkDirectoryPath">
        /// 参照元書籍パス
        /// </param>
        /// <returns>
        /// URL参照設定している他の書籍の絶対パスのリスト
        /// </returns>
        public static List<string> GetOtherBookLinkDatas(string originalBookLinkDirectoryPath)
        {
            try
            {
                // チェック
                if (string.IsNullOrWhiteSpace(originalBookLinkDirectoryPath))
                {
                    return null;
                }

                // かならずetcフォルダのパスを取得
                var etcPath = System.IO.Path.GetDirectoryName(originalBookLinkDirectoryPath);

                // XML存在チェック
                var xmlName = "AddPresenLinkDirList.xml";
                var linkDirListXmlPath = System.IO.Path.Combine(etcPath, xmlName);

                // ファイルが見つかったら読み込む
                XDocument linkDirList = null;

                if (File.Exists(linkDirListXmlPath))
                {
                    // When the file is absent, linkDirList stays null and the method returns null
                    // below.
                    linkDirList = XDocument.Load(linkDirListXmlPath);
                }

                // XML読み込み失敗
                if (linkDirList == null)
                {
                    return null;
                }

                var returnPathList = new List<string>();

                // linkdirの情報取得
                var linkdirRoot = "linkdirs";
                var linkdirNode = "linkdir";
                // Only linkdir elements directly under a linkdirs root are read. A file with no
                // such elements produces an empty list, not null.
                var linkdirs = linkDirList.XPathSelectElements(string.Format("/{0}/{1}", linkdirRoot, linkdirNode));

                if (linkdirs != null)
                {
                    foreach (var linkdir in linkdirs)
                    {
                        // ディレクトリ取得
                        var linkBookDirString = (string)linkdir.Attribute("directory");

                        if (!string.IsNullOrWhiteSpace(linkBookDirString))
                        {
                            // Path.Combine resolves a relative directory attribute against
                            // etcPath. An absolute attribute value replaces etcPath.
                            var linkBookDir = System.IO.Path.Combine(etcPath, linkBookDirString);

                            // 整合性チェック:存在するか
                            if (Directory.Exists(linkBookDir))
                            {
                                // 整合性チェック:Book.xmlがあるか
                                var linkBookId = (string)linkdir.Attribute("bookid");
                                var linkBookInfo = new BookInfo(linkBookId);

                                // An entry is kept only when its folder exists and the BookInfo
                                // built from its bookid reports HasValue.
                                if (linkBookInfo.HasValue)
                                {
                                    returnPathList.Add(linkBookDir);
                                }
                            }
                        }
                    }
                }
                else
                {
                    return null;
                }

                return returnPathList;
            }
            catch
            {
                // Any exception while loading or reading the XML returns null, the same result as
                // a missing file.
                return null;
            }
        }
    }
}
