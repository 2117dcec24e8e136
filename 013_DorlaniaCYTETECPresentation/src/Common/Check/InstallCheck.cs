/*
 * Prunes an XML catalogue of packages, books, series and categories down to what is installed, and
 * answers two yes/no questions from inst_package.xml. A single static InstPackage is built lazily
 * by CreateInstPackage or CheckInstallPacageList, whichever runs first, and every method then
 * shares it. ExistsPackageAfterFixedDate and IsWorksheetTabShowingInPrintCreator call IsAvailable
 * on that instance without creating it, so one of the two creators must run before them.
 * CheckInstallPacageList prunes in a fixed order (packages, then books, then series, then
 * categories), because each later step tests what the earlier steps left behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using Dorlania.CYTETEC.Common.Package;
using Dorlania.CYTETEC.Presentation.Common.Book;
using Path = Dorlania.CYTETEC.Common.IO.Path;

namespace Dorlania.CYTETEC.Presentation.Common.Check
{
    static class InstallCheck
    {

        /// <summary>
        /// インストールパッケージリスト情報
        /// </summary>
        static InstPackage instPackage;

        /// <summary>
        /// インストールパッケージリスト情報インスタンス取得
        /// </summary>
        /// <param name="installPackageListPath">インストールパッケージリストファイルパス</param>
        /// <returns>インストールパッケージリスト情報</returns>
        public static InstPackage CreateInstPackage(string installPackageListPath = null)
        {
            // With no path given, the default is inst_package.xml under
            // InitializePresentation.InstallDataPath.
            if (installPackageListPath == null)
            {
                installPackageListPath = Path.CombinePath(true, InitializePresentation.InstallDataPath, "inst_package.xml");
            }
            // Only the first call builds the instance. Later calls return the cached one and
            // ignore whatever path they pass.
            if (instPackage == null)
            {
                instPackage = new InstPackage(installPackageListPath, "presen");
            }
            return instPackage;
        }

        /// <summary>
        ///インストール有無によるdocを削除
        /// </summary>
        /// <param name="allPacageDocument">全パッケージXmlDocument</param>
        /// <param name="installPackagePath">インストールパッケージ一覧XMLパス</param>
        public static void CheckInstallPacageList(XmlDocument allPacageDocument, string installPackagePath)
        {
            // 未作成なら作成
            if (instPackage == null)
            {
                // This is the same lazy creation as CreateInstPackage. If an instance already
                // exists, installPackagePath is not used.
                instPackage = new InstPackage(installPackagePath, "presen");
            }
            //パッケージの削除
            XmlNodeList PackageNodes = allPacageDocument.SelectNodes("/presentation/packages/package");
            // Each package element whose id attribute is not available in instPackage is detached
            // from its parent.
            foreach (XmlElement Element in PackageNodes)
            {
                if (!instPackage.IsAvailable(Element.GetAttribute("id")))
                {
                    Element.ParentNode.RemoveChild(Element);
                }
            }
            //教材の削除
            XmlNodeList BookNodes = allPacageDocument.SelectNodes("//book");
            // These variables are reused across iterations. Each one is reassigned before it is
            // read for the current book.
            string bookid = null;
            BookInfo bookInfo = null;
            string dir = null;
            string mstr = null;
            foreach (XmlElement Element in BookNodes)
            {
                // A book with a missing or empty id skips the checks and falls through to the
                // removal at the end of the loop.
                bookid = Element.GetAttribute("id");
                if (!string.IsNullOrEmpty(bookid))
                {
                    //ブックインスタンス
                    bookInfo = new BookInfo(bookid);
                    //ブック：ディレクトリ取得
                    dir = bookInfo.BookDirectory;
                    //ブック一覧（ID）からbook.zipファイルパスを作成
                    if (dir.StartsWith(@"\"))
                    {
                        // TrimStart strips every leading backslash, not just one, before the
                        // directory is joined with the install path and subject.
                        dir = dir.TrimStart('\\');
                    }
                    if (bookInfo.BookDirectoryName != null)
                    {
                        // A book is kept when BookDirectoryName is non-null and the joined path is
                        // non-empty. Only the built path string is tested, not whether book.zip
                        // exists.
                        mstr = Path.CombinePath(true, InitializePresentation.InstallDataPath, bookInfo.BookSubject, dir, "book.zip");
                        //認識される教材
                        if (!string.IsNullOrEmpty(mstr))
                        {
                            //パスが作成できれば削除しない
                            continue;
                        }
                    }
                }
                // Books reach this line when they have no id, no directory name, or a joined path
                // that came back empty.
                Element.ParentNode.RemoveChild(Element);
            }
            //カテゴリーの削除
            XmlNodeList CcategoryNodes = allPacageDocument.SelectNodes("/presentation/categories/category");
            XmlNodeList nodeList = null;
            string seriesid = "";
            // Categories are collected here and detached only after the scan over CcategoryNodes
            // finishes.
            LinkedList<XmlElement> removeList = new LinkedList<XmlElement>();
            LinkedList<XmlElement> serieslist = new LinkedList<XmlElement>();
            foreach (XmlElement CategoryElement in CcategoryNodes)
            {
                //シリーズ数をループして存在チェック(XmlElementではなく、XmlNodeにしないとSelectNodesが使えない。)
                seriesid = "";
                serieslist.Clear();
                // The expression begins with //, so it matches series elements anywhere in the
                // document, not only those under CategoryElement.
                XmlNodeList seriesNodeles = CategoryElement.SelectNodes("//series");
                foreach (XmlElement SeriesElement in seriesNodeles)
                {
                    seriesid = SeriesElement.GetAttribute("id");
                    //存在チェック
                    nodeList = allPacageDocument.SelectNodes("//book[@series=" + seriesid + "]");
                    // Because the book pruning has already run, a series counts as empty here when
                    // none of its books survived that step.
                    if (nodeList.Count < 1)
                    {
                        //存在しないシリーズ
                        serieslist.AddLast(SeriesElement);
                    }
                }

                //存在しないシリーズを削除
                foreach (var e in serieslist)
                {
                    // Series are detached after the inner scan, so the node list is not changed
                    // while it is being enumerated.
                    e.ParentNode.RemoveChild(e);
                }

                //最終的に子供を持っていないカテゴリは削除(カテゴリが複数ネストしている場合への対応)
                if (!CategoryElement.HasChildNodes)
                {
                    removeList.AddLast(CategoryElement);
                }
            }
            foreach (var e in removeList)
            {
                e.ParentNode.RemoveChild(e);
            }
        }

        /// <summary>
        /// 指定日以降に更新された教材の有無をチェックする
        /// </summary>
        /// <param name="FixedDate">指定された更新日</param>
        /// <returns>指定日以降に更新された教材の有無判定</returns>
        public static bool ExistsPackageAfterFixedDate(DateTime FixedDate)
        {
            // The result stays false if the file is missing, if no package qualifies, or if any
            // exception escapes to the outer catch.
            bool result = false;
            try
            {
                var path = Path.CombinePath(true, InitializePresentation.InstallDataPath, "inst_package.xml");
                if (File.Exists(path))
                {
                    var doc = new XmlDocument();
                    doc.Load(path);
                    // Only packages whose presen attribute is exactly 'true' (case-sensitive) are
                    // checked. This file uses the capitalised attributes Id and Date.
                    var nodeList = doc.SelectNodes("/packages/package[@presen='true']");
                    foreach (XmlNode node in nodeList)
                    {
                        var element = (XmlElement)node;
                        var id = element.GetAttribute("Id");
                        // This uses the shared instPackage, which must have been created
                        // beforehand.
                        if (instPackage.IsAvailable(id))
                        {
                            try
                            {
                                // DateTime.Parse uses the current culture. A missing or unparsable
                                // Date is swallowed and that package is skipped. Only a date
                                // strictly later than FixedDate counts, and the first match ends
                                // the loop.
                                if (DateTime.Parse(element.GetAttribute("Date")) > FixedDate)
                                {
                                    result = true;
                                    break;
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// ワークシートタブを表示
        /// </summary>
        /// <returns>有：true、無：false</returns>
        public static bool IsWorksheetTabShowingInPrintCreator()
        {
            // Returns true when some package listed in EnablePresenCapture.xml is available and is
            // marked presen="true" in inst_package.xml.
            bool retValue = false;
            var indexPath = Path.CombinePath(true, InitializePresentation.InstallDataPath, @"Template\index.xml");
            var listPath = Path.CombinePath(true, InitializePresentation.InstallDataPath, @"EnablePresenCapture.xml");
            var instPackagePath = Path.CombinePath(true, InitializePresentation.InstallDataPath, @"inst_package.xml");
            List<string> ids = new List<string>();
            // Only empty paths skip the check. A missing file makes Load throw, which the catch
            // turns into false.
            if(!(string.IsNullOrEmpty(indexPath) || string.IsNullOrEmpty(listPath) || string.IsNullOrEmpty(instPackagePath)))
            {
                try
                {
                    //一つでも有効にチェックしていれば可
                    XmlDocument listDoc = new XmlDocument();
                    listDoc.Load(listPath);
                    XmlNodeList nodeList = listDoc.SelectNodes("/packages/package[@id]");
                    string id = null;
                    foreach (XmlNode node in nodeList)
                    {
                        XmlElement element = (XmlElement)node;
                        id = element.GetAttribute("id");
                        // Ids are collected once each, and only if available. The Contains check
                        // drops duplicates listed in EnablePresenCapture.xml.
                        if (instPackage.IsAvailable(id) && !ids.Contains(id))
                        {
                            ids.Add(id);
                        }
                    }
                    XmlDocument instdoc = new XmlDocument();
                    instdoc.Load(instPackagePath);
                    foreach (var str in ids)
                    {
                        // For example, id A01 gives /packages/package[@Id='A01']. The lookup uses
                        // the capitalised Id attribute.
                        var xpath = string.Format(@"/packages/package[@{0}='{1}']", "Id", str.ToString());
                        var node = instdoc.SelectSingleNode(xpath);
                        if(node != null)
                        {
                            var presen = ((XmlElement)node).GetAttribute("presen");
                            // The comparison ignores case, so "TRUE" or "True" also enable the
                            // tab.
                            if (!string.IsNullOrEmpty(presen) && presen.Equals("true", StringComparison.CurrentCultureIgnoreCase))
                            {
                                retValue = true;
                                break;
                            }
                        }
                    }
                }
                catch 
                {
                    // Any load or XPath failure gives false.
                    retValue = false;
                }
            }
            return retValue;
        }
    }
}
