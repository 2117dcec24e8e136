/*
 * Prepares the working folders and XML files for one book and validates its installed data before
 * the book opens. prepareUserData builds the per-class temporary and save paths, creates the
 * folders and seed XML files (paper objects, notes, bookmarks) and fills them into the
 * BookSettingData. prepareLoadData reads BookDirectoryPath, which prepareUserData sets, and its
 * material filtering writes into TempPaperDirectoryPath, so prepareUserData must run first on the
 * same settings object. prepareLoadData resolves the installed book files, link lists, materials,
 * stamps and custom tools. savePresenData copies a class's temporary work back to the save folder.
 * Each failure shows a message box and returns false, except where noted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.IO;
using System.Xml;
using System.Windows;
using System.Drawing;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Dorlania.CYTETEC.DataInformation;

namespace Dorlania.CYTETEC.Presentation.Common.Book
{
    /// <summary>
    /// ブックデータ
    /// </summary>
    class BookData
    {
        /// <summary>
        /// ユーザーデータ準備
        /// </summary>
        /// <param name="createSettingData">設定に必要なデータ</param>
        /// <returns>true:成功/false:失敗</returns>
        public bool prepareUserData(BookSettingData createSettingData, string bookPath, bool comp = false)
        {
            //書籍IDを取得
            createSettingData.BookDirectoryPath = bookPath;
            // Three roots come from the class folder name: the work root (TempWrokPath\class), the
            // temporary book root (TempDataPath\class\book) and the saved book root
            // (DataSavePath\class\book). When comp is true, paper objects, content captures, notes
            // and the bookmark working copy go under the work root. The book, PrinTImage,
            // OriginalBoard and link folders always go under the temporary book root.
            string dummyDataPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.TempWrokPath, createSettingData.SelectClassDirectoryName);
            string tempPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.TempDataPath, createSettingData.SelectClassDirectoryName);
            string tempBookPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, tempPath, createSettingData.BookDirectoryName);
            // The saved book root is used only for bookmark.xml. Bookmarks are therefore kept in
            // the permanent save area and not in the temporary copy.
            string dataPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.DataSavePath, createSettingData.SelectClassDirectoryName);
            string bookDataPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, dataPath, createSettingData.BookDirectoryName);
            //紙面への書込み情報ディレクトリパスを取得
            createSettingData.SavePaperObjectDirectoryPath = comp ? dummyDataPath : tempBookPath;
            // Only an empty result is rejected here. The folder itself is created just below.
            if (string.IsNullOrEmpty(createSettingData.SavePaperObjectDirectoryPath))
            {
                Classes.MessageBoxEx.Show(null, "紙面への書き込みに必要な情報が作成できませんでした。");
                return false;
            }
            //紙面への書込み情報ディレクトリ生成
            DirectoryInfo directoryInfo;
            // DirectoryInfo.Create does nothing when the folder already exists, so repeated calls
            // for the same book succeed. Any exception, such as a bad path or denied access, ends
            // preparation with the message.
            try
            {
                directoryInfo = new DirectoryInfo(createSettingData.SavePaperObjectDirectoryPath);
                directoryInfo.Create();
            }
            catch
            {
                Classes.MessageBoxEx.Show(null, "紙面への書き込みに必要な情報が作成できませんでした。");
                return false;
            }
            //紙面への書込み情報ファイルパス取得
            createSettingData.SavePaperObjectDataPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, createSettingData.SavePaperObjectDirectoryPath, "Data.xml");
            // Data.xml inside the paper-object folder holds objects placed on the page. It is
            // created only when absent, so existing placements survive later calls.
            if (string.IsNullOrEmpty(createSettingData.SavePaperObjectDataPath))
            {
                Classes.MessageBoxEx.Show(null, "紙面への書き込み情報が作成できませんでした。");
                return false;
            }
            //紙面への書込み情報ファイル生成
            if (!File.Exists(createSettingData.SavePaperObjectDataPath))
            {
                try
                {
                    XmlDocument data = new XmlDocument();
                    // The seed document gets only the presentation root and a notice not to edit
                    // it by hand. Its content is whatever CreatePresentationDocument writes.
                    Xml.Document.CreatePresentationDocument(data, "このデータは紙面上に配置したオブジェクトの保存データです。直接編集は行わないでください。");
                    //ファイル保存
                    if (!Xml.Document.Save(data, createSettingData.SavePaperObjectDataPath))
                    {
                        Classes.MessageBoxEx.Show(null, "保存データに書き込みできませんでした。");
                        return false;
                    }
                }
                catch
                {
                    Classes.MessageBoxEx.Show(null, "保存データに書き込みできませんでした。");
                    return false;
                }
            }
            //コンテンツキャプチャ保存ディレクトリパス取得
            createSettingData.SaveContentsObjectDirectoryPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, comp ? dummyDataPath : tempBookPath, "Content");
            // The Content folder sits beside Data.xml under the same root chosen by comp. It is
            // created only if it does not exist yet.
            if (!Directory.Exists(createSettingData.SaveContentsObjectDirectoryPath))
            {
                try
                {
                    Directory.CreateDirectory(createSettingData.SaveContentsObjectDirectoryPath);
                }
                catch
                {
                    Classes.MessageBoxEx.Show(null, "コンテンツへの書き込み情報が作成できませんでした");
                    return false;
                }
            }
            //仮生成紙面保存情報ディレクトリパス取得
            createSettingData.TempPaperDirectoryPath = checkDirectoryPath(Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, tempBookPath, "book"), true);
            // With isCreate set and isFile unset, checkDirectoryPath creates the folder itself. It
            // returns null only when creation throws or the path is empty, and it shows its own
            // message first, so two messages can appear in a row.
            if (string.IsNullOrEmpty(createSettingData.TempPaperDirectoryPath))
            {
                Classes.MessageBoxEx.Show(null, "一時フォルダーに書き込みできませんでした");
                return false;
            }
            //板書保存先フォルダパス取得
            createSettingData.TempPrinTImageDirectoryPath = checkDirectoryPath(Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, tempBookPath, "PrinTImage"), true);
            // PrinTImage and OriginalBoard are always under the temporary book root, even when
            // comp is true. savePresenData later clears folders with these names before it copies
            // the work back.
            if (string.IsNullOrEmpty(createSettingData.TempPrinTImageDirectoryPath))
            {
                Classes.MessageBoxEx.Show(null, "オリジナル板書に必要なフォルダーが作成できませんでした");
                return false;
            }
            //オリジナル板書フォルダパス取得
            createSettingData.TempOriginalBoardDirectoryPath = checkDirectoryPath(Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, tempBookPath, "OriginalBoard"), true);
            if (string.IsNullOrEmpty(createSettingData.TempOriginalBoardDirectoryPath))
            {
                Classes.MessageBoxEx.Show(null, "オリジナル板書に必要なフォルダーが作成できませんでした。");
                return false;
            }
            //ノート生成用の保存データ保存パスを取得
            createSettingData.SaveNoteObjectDirectoryPath = checkDirectoryPath(Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, comp ? dummyDataPath : tempBookPath, "note"), true);
            // The note folder follows comp like the paper-object folder. The explicit
            // CreateDirectory below repeats what checkDirectoryPath has already done, and it
            // succeeds quietly if the folder is already there.
            if (string.IsNullOrEmpty(createSettingData.SaveNoteObjectDirectoryPath))
            {
                Classes.MessageBoxEx.Show(null, "ノートへの書き込み情報が作成できませんでした。");
                return false;
            }

            // Any exception from this second creation attempt is reported with the same note
            // message as the failed path lookup.
            try
            {
                Directory.CreateDirectory(createSettingData.SaveNoteObjectDirectoryPath);
            }
            catch
            {
                Classes.MessageBoxEx.Show(null, "ノートへの書き込み情報が作成できませんでした。");
                return false;
            }
            //ノート生成用の保存データ保存パスを取得
            createSettingData.SaveNoteObjectDataPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, createSettingData.SaveNoteObjectDirectoryPath, "Data.xml");
            // Note Data.xml mirrors the paper Data.xml. It is seeded once with an empty
            // presentation root and never overwritten here.
            if (string.IsNullOrEmpty(createSettingData.SaveNoteObjectDataPath))
            {
                Classes.MessageBoxEx.Show(null, "ノートへの書き込み情報が作成できませんでした。");
                return false;
            }
            //ノート生成用の保存データファイル生成
            if (!File.Exists(createSettingData.SaveNoteObjectDataPath))
            {
                try
                {
                    XmlDocument data = new XmlDocument();
                    Xml.Document.CreatePresentationDocument(data, "このデータは ノート上に配置したオブジェクトの保存データです。直接編集は行わないでください。");
                    //ファイル保存
                    if (!Xml.Document.Save(data, createSettingData.SaveNoteObjectDataPath))
                    {
                        Classes.MessageBoxEx.Show(null, "ノートへの書き込み情報が作成できませんでした。");
                        return false;
                    }
                }
                catch
                {
                    Classes.MessageBoxEx.Show(null, "ノートへの書き込み情報が作成できませんでした。");
                    return false;
                }
            }
            //リンク一時データフォルダパス取得
            createSettingData.LinkTempDirectoryPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, tempBookPath, InitializePresentation.LinkModePath);
            // The link working folder name comes from InitializePresentation.LinkModePath. It is
            // created under the temporary book root and is independent of comp.
            if (!Directory.Exists(createSettingData.LinkTempDirectoryPath))
            {
                try
                {
                    Directory.CreateDirectory(createSettingData.LinkTempDirectoryPath);
                }
                catch
                {
                    Classes.MessageBoxEx.Show(null, "リンク一時データに必要な情報を作成できませんでした");
                    return false;
                }
            }
            // Captures lives under AppDataPath, not under any class or book, so every book and
            // class shares the same capture folder.
            createSettingData.SaveCapturesDirectoryPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.AppDataPath, "Captures");
            if (!Directory.Exists(createSettingData.SaveCapturesDirectoryPath))
            {
                try
                {
                    Directory.CreateDirectory(createSettingData.SaveCapturesDirectoryPath);
                }
                catch
                {
                    Classes.MessageBoxEx.Show(null, "コンテンツキャプチャ用のフォルダが作成できませんでした");
                    return false;
                }
            }

            // Only an empty combined path is rejected. Unlike the other checks, this one uses the
            // plain WPF MessageBox and not MessageBoxEx.
            createSettingData.BookmarkDataPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, bookDataPath, "bookmark.xml");
            if (string.IsNullOrEmpty(createSettingData.BookmarkDataPath))
            {
                MessageBox.Show("最終ページ保存用データに必要な情報を作成できませんでした。");
                return false;
            }
            //最終ページ保存ファイル生成
            bool isDataBroken = false;
            // The existing bookmark file is loaded only to see whether it parses. A parse error
            // marks it broken so it gets rebuilt with defaults, and bookmarks stored in the broken
            // file are discarded.
            if (File.Exists(createSettingData.BookmarkDataPath))
            {
                try
                {
                    System.Xml.Linq.XDocument xDoc = System.Xml.Linq.XDocument.Load(createSettingData.BookmarkDataPath);
                }
                catch
                {
                    isDataBroken = true;
                }
            }
            // This runs for a missing file and for a broken one. A file that parses is left
            // untouched.
            if (!File.Exists(createSettingData.BookmarkDataPath) || isDataBroken)
            {
                try
                {
                    // The rebuilt file holds a bookmarks element with four bookmark children
                    // numbered 0 to 3, each with an empty pageno. For example, it contains no="0"
                    // pageno="" up to no="3" pageno="".
                    XmlDocument data = new XmlDocument();
                    XmlElement root = Dorlania.CYTETEC.Presentation.Common.Xml.Document.CreatePresentationDocument(data, "このデータはしおりの保存データです。直接編集は行わないでください。");
                    //初期状態は4ページ
                    XmlElement bookmarkArea = data.CreateElement("bookmarks");
                    for (int i = 0; i < 4; i++)
                    {
                        XmlElement bookmark = data.CreateElement("bookmark");
                        bookmark.SetAttribute("no", i.ToString());
                        bookmark.SetAttribute("pageno", "");
                        bookmarkArea.AppendChild(bookmark);
                    }
                    root.AppendChild(bookmarkArea);
                    // The saved book folder may not exist yet on a first run, so it is created
                    // before the save. Save reports failure by returning false, and exceptions
                    // fall to the catch below.
                    string savePath = Path.GetDirectoryName(createSettingData.BookmarkDataPath);
                    DirectoryInfo di = new DirectoryInfo(savePath);
                    di.Create();
                    //ファイル保存
                    if (!Dorlania.CYTETEC.Presentation.Common.Xml.Document.Save(data, createSettingData.BookmarkDataPath))
                    {
                        Classes.MessageBoxEx.Show(null, "最終ページ保存用データを作成できませんでした。");
                        return false;
                    }
                }
                catch
                {
                    Classes.MessageBoxEx.Show(null, "最終ページ保存用データを作成できませんでした。");
                    return false;
                }
            }
            //最終ページ保存用カレントディレクトリ
            createSettingData.BookmarkTempDataPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, comp ? dummyDataPath : tempBookPath, "bookmark.xml");

            return true;
        }

        /// <summary>
        /// ロードデータ準備
        /// </summary>
        /// <param name="createSettingData">設定に必要なデータ</param>
        /// <returns>true:成功/false:失敗</returns>
        public bool prepareLoadData(BookSettingData createSettingData)
        {
            // Installed book data is located relative to the executable: exe folder\..\..\Data,
            // plus the subject folder when SubjectName is set. DataDirectoryPath keeps the path
            // without the subject.
            string exePath = InitializePresentation.ExePath;
            //契約データフォルダパス
            #region dataディレクトリ
            string dataPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, exePath, "../../Data");
            createSettingData.DataDirectoryPath = dataPath;
            // Content, material and book lookups below all hang off this subject-level path. An
            // empty SubjectName means the book folder is looked up directly under Data.
            if (!string.IsNullOrEmpty(createSettingData.SubjectName))
            {
                dataPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, dataPath, createSettingData.SubjectName);
            }
            //教科ディレクトリパス
            string bookPath = createSettingData.BookDirectoryPath;
            // Leading backslashes are trimmed before joining. For example, "\math\b1" becomes
            // "math\b1" and is appended to dataPath.
            if (bookPath.StartsWith("\\"))
                bookPath = bookPath.TrimStart('\\');
            //書籍ディレクトリパス
            String settingBookDirectoryPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, dataPath, bookPath);
            // CombinePath is called with true here, and the code treats a null result as a book
            // folder that is not installed.
            if (settingBookDirectoryPath == null)
            {
                Classes.MessageBoxEx.Show(null, "書籍のデータ取得に失敗しました。\nデータが正しくインストールされていない可能性があります。");
                return false;
            }
            //紙面情報データパス
            createSettingData.PaperDataPath = checkDirectoryPath(Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, settingBookDirectoryPath, "book.zip"), false, true);
            // With its default isCreate of false, checkDirectoryPath never creates anything and
            // just passes the path through. An empty path becomes null. Presence checking
            // therefore rests on the CombinePath(true, ...) result.
            if (string.IsNullOrEmpty(createSettingData.PaperDataPath))
            {
                Classes.MessageBoxEx.Show(null, "紙面データが見つかりませんでした。\nデータが正しくインストールされていない可能性があります。");
                return false;
            }
            //紙面用画像情報設定データパス
            createSettingData.PaperImageConfigPath = checkDirectoryPath(Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, settingBookDirectoryPath, "booki.xml"), false, true);
            // booki.xml is optional. Without it PaperImageDataPath is cleared. With it,
            // PaperImageDataPath is set to the same book.zip path as PaperDataPath.
            if (string.IsNullOrEmpty(createSettingData.PaperImageConfigPath))
            {
                createSettingData.PaperImageDataPath = null;
            }
            //紙面用画像データパス
            else
            {
                createSettingData.PaperImageDataPath = checkDirectoryPath(Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, settingBookDirectoryPath, "book.zip"), false, true);
            }
            //目次データパス
            if (InitializePresentation.StartType == ConstMembers.StartType.None)
            {
                //目次データパス
                createSettingData.IndexFilePath = checkDirectoryPath(Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, settingBookDirectoryPath, "index_presen.xml"), false, true);
                if (string.IsNullOrEmpty(createSettingData.IndexFilePath))
                {
                    Classes.MessageBoxEx.Show(null, "目次ファイルが存在しませんでした。\nデータが正しくインストールされていない可能性があります。");
                    return false;
                }
                // The index file is checked only when StartType is None; every other start type
                // leaves IndexFilePath null. Only an XmlException is caught here. Any other error
                // from loading or from the //book lookup is not handled in this method.
                XmlDocument xDoc = new XmlDocument();
                try
                {
                    xDoc.Load(createSettingData.IndexFilePath);
                    // Every child of the first book element is given isselected="False" through
                    // AddAttributeData. The change stays in this in-memory document.
                    XmlNode node = xDoc.DocumentElement.SelectSingleNode("//book");
                    Dorlania.CYTETEC.Common.Xml.Attribute.AddAttributeData(node.ChildNodes, "isselected", "False");
                }
                catch(XmlException)
                {
                    Classes.MessageBoxEx.Show(null, "目次ファイルの読み込みに失敗しました。\nデータが正しくインストールされていない可能性があります。");
                    return false;
                }
            }
            else
            {
                createSettingData.IndexFilePath = null;
            }
            #endregion
            //リンクリストデータパス
            if (InitializePresentation.StartMode == ConstMembers.StartMode.LinkMode)
            {
                // In link mode the link folder path is built without the presence check. If the
                // folder is absent, the user chooses between creating it and quitting.
                createSettingData.LinkDirectoryPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, settingBookDirectoryPath, InitializePresentation.LinkModePath);
                if (string.IsNullOrEmpty(createSettingData.LinkDirectoryPath))
                {
                    Classes.MessageBoxEx.Show(null, "リンクデータが見つかりませんでした。");
                    return false;
                }
                if (!Directory.Exists(createSettingData.LinkDirectoryPath))
                {
                    if (Classes.MessageBoxEx.Show(null, "指定した書籍にはリンクフォルダーが存在しません。\nリンク作成モードでリンクを作成するにはリンクフォルダーが必要です。\n作成しますがよろしいですか？\n(作成しない場合は終了します。)", MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
                    {
                        DirectoryInfo di = new DirectoryInfo(createSettingData.LinkDirectoryPath);
                        try
                        {
                            di.Create();
                        }
                        catch
                        {
                            Classes.MessageBoxEx.Show(null, "リンクデータのフォルダが作成できませんでした。");
                            return false;
                        }
                    }
                    else
                    {
                        // Declining the prompt ends the whole process with exit code 0, so this
                        // method does not return in that case.
                        System.Environment.Exit(0);
                    }
                }
            }
            else
            {
                // Outside link mode the link folder is looked up with CombinePath(true, ...). If
                // that yields null or empty, the main book's linklist.xml is skipped below.
                createSettingData.LinkDirectoryPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, settingBookDirectoryPath, InitializePresentation.LinkModePath);
            }
            // The main book's linklist.xml becomes the base document when it exists. A load error
            // stops preparation with false.
            if (!string.IsNullOrEmpty(createSettingData.LinkDirectoryPath))
            {
                //本体書籍のリンクリスト
                String linkFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, createSettingData.LinkDirectoryPath, "linklist.xml");
                if (File.Exists(linkFilePath))
                {
                    try
                    {
                        createSettingData.LinkListFileData = new XmlDocument();
                        createSettingData.LinkListFileData.Load(linkFilePath);
                    }
                    catch
                    {
                        Classes.MessageBoxEx.Show(null, "リンク情報が正しく取得できませんでした。\nデータが正しくインストールされていない可能性があります。");
                        return false;
                    }
                }
            }
            //連結書籍のリンクリスト
            List<string> linkDirList = Page.GetOtherBookLinkDatas(createSettingData.LinkDirectoryPath);
            // Link lists of connected books are merged into one document. If the base is still
            // null or empty, the first existing list becomes the base. Each later list has its
            // content nodes appended under the parent of the base's first content node.
            if (linkDirList != null && linkDirList.Count > 0)
            {
                foreach (string path in linkDirList)
                {
                    String linkFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, path, "linklist.xml");
                    if (File.Exists(linkFilePath))
                    {
                        try
                        {
                            // HasChildNodes being false covers a base document that was created
                            // but never filled. The current file is then loaded as the base
                            // instead of merged.
                            if (createSettingData.LinkListFileData == null || !createSettingData.LinkListFileData.HasChildNodes)
                            {
                                createSettingData.LinkListFileData = new XmlDocument();
                                createSettingData.LinkListFileData.Load(linkFilePath);
                            }
                            else
                            {
                                XmlDocument addLinkData = new XmlDocument();
                                addLinkData.Load(linkFilePath);
                                if (addLinkData != null && addLinkData.DocumentElement != null)
                                {
                                    // ImportNode with deep=true copies each content node, with its
                                    // subtree, into the base document so it can be appended there.
                                    foreach (XmlNode node in addLinkData.SelectNodes("/presentation/contents/content"))
                                    {
                                        XmlNode addNode = createSettingData.LinkListFileData.ImportNode(node, true);
                                        // The first content node is looked up again on every pass.
                                        // Its parent, normally /presentation/contents, receives
                                        // the imported node.
                                        XmlNode original = createSettingData.LinkListFileData.SelectSingleNode("/presentation/contents/content");
                                        if (original != null)
                                        {
                                            original = original.ParentNode;
                                            original.AppendChild(addNode);
                                        }
                                        else
                                        {
                                            // If the base has no content node at all, it is
                                            // replaced wholesale by this file and the inner loop
                                            // stops. Later files in the outer loop then merge into
                                            // this replacement.
                                            createSettingData.LinkListFileData.Load(linkFilePath);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                            Classes.MessageBoxEx.Show(null, "リンク情報が正しく取得できませんでした。");
                            return false;
                        }
                    }
                }
            }
            //紙面ファイルリストパス取得
            string fileListPath = checkDirectoryPath(Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, settingBookDirectoryPath, "book.xml"), false, true);
            // book.xml is the page file list. Its XDocument is kept in FileListDocument, and its
            // index/book element also carries the dataversion and custombutton attributes.
            if (string.IsNullOrEmpty(fileListPath))
            {
                Classes.MessageBoxEx.Show(null, "紙面ファイルリストが存在しませんでした。\nデータが正しくインストールされていない可能性があります。");
                return false;
            }
            //紙面ファイルリスト生成
            System.Xml.Linq.XDocument indexXDoc = new System.Xml.Linq.XDocument();
            // Any exception in this block, including a book.xml without an index root or a failed
            // icon conversion, ends with the icon failure message and false.
            try
            {
                indexXDoc = System.Xml.Linq.XDocument.Load(fileListPath);
                createSettingData.FileListDocument = indexXDoc;
                System.Xml.Linq.XElement cBook = indexXDoc.Element("index").Element("book");
                System.Xml.Linq.XAttribute custom = null;
                if (cBook != null)
                {
                    custom = cBook.Attribute("custombutton");
                    System.Xml.Linq.XAttribute dataVersionAtt = cBook.Attribute("dataversion");
                    // dataversion selects BookOpenMode. For example, "1" or "2.5" gives true and
                    // "0.9" gives false, and no attribute also gives false. Unparsable text shows
                    // a message but does not stop preparation.
                    if (dataVersionAtt != null)
                    {
                        double dataVersion = 0;
                        try
                        {
                            dataVersion = double.Parse(dataVersionAtt.Value);
                            if (dataVersion >= 1)
                            {
                                createSettingData.BookOpenMode = true;
                            }
                            else
                            {
                                createSettingData.BookOpenMode = false;
                            }
                        }
                        catch
                        {
                            Classes.MessageBoxEx.Show(null, "指定した書籍の目次データに問題があるため初期設定に失敗しました。");
                        }
                    }
                    else
                    {
                        createSettingData.BookOpenMode = false;
                    }
                }
                // When no book element exists, or parsing failed and nothing set it, BookOpenMode
                // defaults to true if it is still without a value.
                if (!createSettingData.BookOpenMode.HasValue)
                {
                    createSettingData.BookOpenMode = true;
                }
                Bitmap image = null;
                // custombutton names a bitmap in the project resources. An unknown name yields
                // null from GetObject, and the Custom_Explanation bitmap is used instead.
                if (custom != null && !string.IsNullOrEmpty(custom.Value))
                {
                    string imageName = custom.Value;
                    if (!string.IsNullOrEmpty(imageName))
                    {
                        image = Properties.Resources.ResourceManager.GetObject(imageName) as Bitmap;
                    }
                }
                if (image == null)
                {
                    image = Properties.Resources.Custom_Explanation;
                }
                // The GDI bitmap is converted to a WPF BitmapSource at its full size, so the
                // button image can be used by WPF controls.
                createSettingData.CustomButton = Imaging.CreateBitmapSourceFromHBitmap(image.GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            catch
            {
                Classes.MessageBoxEx.Show(null, "解説アイコンの取得に失敗しました。");
                return false;
            }
            //コンテンツディレクトリパス取得
            createSettingData.ContentDirectoryPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, dataPath, "Content");
            // The Content folder sits beside the book folders under the subject path. A null
            // result from CombinePath(true, ...) is reported as missing content.
            if (string.IsNullOrEmpty(createSettingData.ContentDirectoryPath))
            {
                Classes.MessageBoxEx.Show(null, "コンテンツデータが見つかりませんでした。");
                return false;
            }
            #region 素材系の処理
            //#173 素材系エラーメッセージ文字列の設定
            string contentErrMsg = string.Empty;
            // The label inserted into the material error messages depends on StartType. Japanese,
            // English and Social each have their own wording, and every other type uses the
            // default.
            switch (InitializePresentation.StartType)
            {
                //#173 国語の場合
                case ConstMembers.StartType.Japanese:
                    contentErrMsg = "資料";
                    break;
                //#173 英語の場合
                case ConstMembers.StartType.English:
                    contentErrMsg = "指導素材・活動素材";
                    break;
                //#173 社会の場合
                case ConstMembers.StartType.Social:
                    contentErrMsg = "部品";
                    break;
                //#173 それ以外
                default:
                    contentErrMsg = "部品・公式";
                    break;
            }
            //素材情報データパス
            string materialRootPath = settingBookDirectoryPath;

            //#157 素材データパスを変更
            String materialDataRootDirectoryPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, materialRootPath, "material");

            //素材情報データパス
            string materialFilePath = checkDirectoryPath(Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, settingBookDirectoryPath, "material.xml"), false, true);
            // material.xml must be resolvable here. The File.Exists check that follows still sets
            // MaterialFilePath to null when the file is not on disk.
            if (string.IsNullOrEmpty(materialFilePath))
            {
                //#173 エラーメッセージ変更
                Classes.MessageBoxEx.Show(null, string.Format("{0}データが見つかりませんでした。\nデータが正しくインストールされていない可能性があります。", contentErrMsg));
                return false;
            }
            //素材情報データファイル
            if (File.Exists(materialFilePath))
            {
                try
                {
                    XmlDocument material = new XmlDocument();
                    material.Load(materialFilePath);
                    XmlElement materialElement = material.SelectSingleNode("presentation/materials") as XmlElement;
                    // When material.xml has an empty presentation/materials element, the shared
                    // folder Content\common\material is used instead, provided it and its own
                    // material.xml exist. In that case the material file, category file, data
                    // folder and preview folder all resolve from that shared folder.
                    if (materialElement != null && materialElement.ChildNodes.Count == 0)
                    {
                        //指定された共通フォルダに素材ファイルがあれば
                        //共通フォルダパスを取得する
                        String commonPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, createSettingData.ContentDirectoryPath, "common", "material");
                        if (!string.IsNullOrEmpty(commonPath))
                        {
                            //共通フォルダ内にxmlが存在していれば
                            //共通フォルダパスを取得する
                            String commonmaterialFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, commonPath, "material.xml");
                            if (!string.IsNullOrEmpty(commonmaterialFilePath))
                            {
                                //素材情報データパスを設定する
                                materialRootPath = commonPath;
                                materialFilePath = commonmaterialFilePath;
                                materialDataRootDirectoryPath = commonPath;
                            }
                        }
                    }
                }
                catch
                {
                    //#173 エラーメッセージ変更
                    Classes.MessageBoxEx.Show(null, string.Format("{0}データが見つかりませんでした。\nデータが正しくインストールされていない可能性があります。", contentErrMsg));
                    return false;
                }
            }
            else
            {
                materialFilePath = null;
            }
            // MaterialFilePath is set before the filtering step, which reads it and may replace it
            // with a temporary copy or with null.
            createSettingData.MaterialFilePath = materialFilePath;
            //素材分類情報データパス
            createSettingData.MaterialCategoryFilePath = checkDirectoryPath(Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, materialRootPath, "materialcategory.xml"), false, true);
            // The category file is looked up next to whichever material.xml was chosen, either the
            // book folder or the shared common folder.
            if (string.IsNullOrEmpty(createSettingData.MaterialCategoryFilePath))
            {
                //#173 エラーメッセージ変更
                Classes.MessageBoxEx.Show(null, string.Format("{0}の分類データが見つかりませんでした。\nデータが正しくインストールされていない可能性があります。", contentErrMsg));
                return false;
            }

            //素材データフォルダパス
            createSettingData.MateriaDataDirectoryPath = checkDirectoryPath(Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, materialDataRootDirectoryPath, "data"));

            // These folder paths come from CombinePath(false, ...) and checkDirectoryPath without
            // flags, so only an empty result is rejected. Presence on disk is not checked here.
            if (string.IsNullOrEmpty(createSettingData.MateriaDataDirectoryPath))
            {
                //#173 エラーメッセージ変更
                Classes.MessageBoxEx.Show(null, string.Format("{0}のデータフォルダが見つかりませんでした。\nデータが正しくインストールされていない可能性があります。", contentErrMsg));
                return false;
            }
            //素材データプレビューフォルダパス
            createSettingData.MaterialPreviewDirectoryPath = checkDirectoryPath(Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, materialDataRootDirectoryPath, "preview"));

            if (string.IsNullOrEmpty(createSettingData.MaterialPreviewDirectoryPath))
            {
                //#173 エラーメッセージ変更
                Classes.MessageBoxEx.Show(null, string.Format("{0}のプレビューデータのフォルダが見つかりませんでした。\nデータが正しくインストールされていない可能性があります。", contentErrMsg));
                return false;
            }

            // The filtering step can rewrite MaterialFilePath and MaterialCategoryFilePath to
            // filtered copies in the temporary book folder. Any exception inside it surfaces here
            // as false.
            if(!checkUpMaterialFilesExist(createSettingData))
            {
                //#173 エラーメッセージ変更
                Classes.MessageBoxEx.Show(null, string.Format("{0}データにエラーが発生しました。", contentErrMsg));
                return false;
            }
            #endregion
            //スタンプ情報データパス
            createSettingData.StampFilePath = checkDirectoryPath(Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, settingBookDirectoryPath, "stamp.xml"), false, true);
            // stamp.xml is required. Its path is checked only for emptiness, as with the other
            // CombinePath(false, ...) lookups.
            if (string.IsNullOrEmpty(createSettingData.StampFilePath))
            {
                Classes.MessageBoxEx.Show(null, "スタンプ情報データが見つかりませんでした。");
                return false;
            }
            // Stgg.exe next to the executable is optional. StggPath is left null when
            // CombinePath(true, ...) finds nothing, and no message is shown.
            createSettingData.StggPath = checkDirectoryPath(Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, exePath, "Stgg.exe"), false, true);

            //印刷用データパス
            createSettingData.PrintListPath = System.IO.Path.Combine(settingBookDirectoryPath, "Print");

            //呼応の作成
            string contentsPath = System.IO.Path.Combine(exePath, "../../");
            // OpenDataCollection is built from the Print folder of the book, the path two levels
            // above the executable, and two item lists created from the Print folder with true and
            // with false.
            createSettingData.OpenDataCollection = OpenData.CreatOpenDataCollection(
                createSettingData.PrintListPath,
                contentsPath,
                Items.CreateItems(createSettingData.PrintListPath, true), Items.CreateItems(createSettingData.PrintListPath, false));

            //カスタムツールファイルパス
            string toolData = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.InstallDataPath, "presentools.xml");
            // presentools.xml under InstallDataPath is optional. Errors while reading it only show
            // a message, and preparation still returns true.
            if (toolData != null && File.Exists(toolData))
            {
                try
                {
                    var tools = System.Xml.Linq.XDocument.Load(toolData);
                    // Each tool element becomes a new element that keeps name and icon. Its path
                    // is taken from the first target whose book children include one with id equal
                    // to BookId, or is empty when no target matches.
                    var toolsTarget = from toolNode in tools.Element("presentation").Element("tools").Elements("tool")
                                      select new System.Xml.Linq.XElement("tool",
                                          new System.Xml.Linq.XAttribute("name", (string)toolNode.Attribute("name")),
                                          new System.Xml.Linq.XAttribute("icon", (string)toolNode.Attribute("icon")),
                                          new System.Xml.Linq.XAttribute("path",
                                            //学校へ展開する指導素材（国語）用
                                            //カスタムツールファイルの内容を最優先にして書籍にツールを設定する仕様だったが
                                            //契約満了の書籍から紙面を開いた場合でもツールを設定できるように修正
                                              ((from target in toolNode.Elements("target")
                                                where target.Elements("book").Any(b => (string)b.Attribute("id") == createSettingData.BookId)
                                                select target).FirstOrDefault() as System.Xml.Linq.XElement) != null ?
                                                  (string)((from target in toolNode.Elements("target")
                                                    where target.Elements("book").Any(b => (string)b.Attribute("id") == createSettingData.BookId)
                                                    select target).FirstOrDefault() as System.Xml.Linq.XElement).Attribute("path") : ""));

                    foreach (var target in toolsTarget)
                    {
                        // Tools with a null or empty path are skipped, so tools not targeted at
                        // this book are never added.
                        if (((string)target.Attribute("path") != null) && ((string)target.Attribute("path") != ""))
                        {
                            // The tool path is resolved under the Content folder. A null result is
                            // treated as a missing tool and skipped.
                            string path = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, createSettingData.ContentDirectoryPath, (string)target.Attribute("path"));
                            if (path != null)
                            {
                                // At most three tools are kept. The loop stops as soon as Tools
                                // holds three, so later matches are ignored, and tools already in
                                // Tools count toward the limit.
                                createSettingData.Tools.Add(new SettingCustomTool() { ToolName = (string)target.Attribute("name"), ToolPath = path, Icon = (string)target.Attribute("icon") });
                                //3個まで設定できるようにする
                                if (createSettingData.Tools.Count == 3)
                                    break;
                            }
                        }
                    }
                }
                catch
                {
                    Classes.MessageBoxEx.Show(null, "カスタム機能の情報を取得できませんでした");
                }
            }
            // Reaching this point means every required book file was resolved. Optional parts such
            // as tools or image config may still be absent.
            return true;
        }

        /// <summary>
        /// ディレクトリ有無チェック
        /// </summary>
        /// <param name="path">パス</param>
        /// <param name="isCreate">ディレクトリ作成フラグ</param>
        /// <param name="isFile">ファイル</param>
        /// <returns>true:ディレクトリが存在する/false:ディレクトリが存在しない</returns>
        private String checkDirectoryPath(string path, bool isCreate = false, bool isFile = false)
        {
            // Returns the path itself on success and null on empty input or a failed creation.
            // With isCreate false nothing on disk is touched or checked.
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            if (isCreate)
            {
                // With isFile set, the path names a file, so only its parent folder is created.
                // For example, ...\temp\book\x.xml creates ...\temp\book.
                if (isFile)
                {
                    if (!Directory.Exists(System.IO.Path.GetDirectoryName(path)))
                    {
                        try
                        {
                            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
                        }
                        catch
                        {
                            Classes.MessageBoxEx.Show(null, "必要なフォルダが作成できませんでした。");
                            return null;
                        }
                    }
                }
                else
                {
                    // CreateDirectory also creates any missing parent folders. An exception shows
                    // a generic message and yields null, which callers treat as failure.
                    if (!Directory.Exists(path))
                    {
                        try
                        {
                            Directory.CreateDirectory(path);
                        }
                        catch
                        {
                            Classes.MessageBoxEx.Show(null, "必要なフォルダが作成できませんでした。");
                            return null;
                        }
                    }
                }
            }
            // The returned path is unchanged from the input, so a caller's empty-check works on
            // what was passed in.
            return path;
        }

        /// <summary>
        ///  教エルNext用保存処理
        /// </summary>
        /// <param name="saveClassDirectoryName">保存クラスフォルダ名</param>
        /// <returns>true:成功/false:失敗</returns>
        public bool savePresenData(string saveClassDirectoryName)
        {
            //クラスフォルダ名が存在している場合
            if (!string.IsNullOrEmpty(saveClassDirectoryName))
            {
                //保存先パスを取得
                string saveDataPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, InitializePresentation.DataSavePath, saveClassDirectoryName);
                //保存先ディレクトリインスタンスを取得
                DirectoryInfo di = new DirectoryInfo(saveDataPath);
                //ワークパスを取得
                string dataPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, InitializePresentation.TempDataPath, saveClassDirectoryName);
                // The work folder is located with CombinePath(true, ...). A null result returns
                // false silently, with no message.
                if (string.IsNullOrEmpty(dataPath))
                {
                    return false;
                }
                //ワークディレクトリを生成
                DirectoryInfo dataDI = new DirectoryInfo(dataPath);
                // An existing save folder is first cleared through DeleteFiles with "lock.dat"
                // passed in. A false result or an exception stops the save before anything is
                // copied.
                if (di.Exists)
                {
                    try
                    {
                        // The same message is shown for a false result and for a thrown exception,
                        // since both suggest files held open at the destination.
                        if (Common.IO.Directory.DeleteFiles(di, false, "lock.dat") == false)
                        {
                            Classes.MessageBoxEx.Show(null, "保存に失敗しました。\n\n保存先のファイル・フォルダーが開かれている可能性があります", MessageBoxButton.OK, MessageBoxImage.Error);
                            return false;
                        }
                    }
                    catch
                    {
                        Classes.MessageBoxEx.Show(null, "保存に失敗しました。\n\n保存先のファイル・フォルダーが開かれている可能性があります", MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }
                }

                // The temp-only folders are cleared from the parent of the class's work folder
                // before copying; when that fails nothing is copied and false is returned.
                if (Common.IO.Directory.DeleteDirectories(dataDI.Parent, "PrinTImage", "book", "link", "OriginalBoard"))
                {
                    // The whole class work folder is copied into the save folder, and attributes
                    // are then reset through RemoveAttribute on the destination.
                    Common.IO.Directory.CopyDirectory(dataDI, di);
                    Common.IO.Directory.RemoveAttribute(di);
                }
                else
                {
                    Classes.MessageBoxEx.Show(null, "保存に失敗しました。\n\n保存先のファイル・フォルダーが開かれている可能性があります", MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }
                return true;
            }
            // An empty class folder name saves nothing and returns false without a message.
            return false;
        }

        /// <summary>
        /// 書籍に存在していない物の確認
        /// </summary>
        /// <returns>true:成功/false:失敗</returns>
        private bool checkUpMaterialFilesExist(BookSettingData createSettingData)
        {
            // Returns false only when an exception occurs. A null settings object or no material
            // file counts as success with nothing to filter.
            try
            {
                if (createSettingData == null)
                {
                    return true;
                }
                if (string.IsNullOrWhiteSpace(createSettingData.MaterialFilePath))
                {
                    return true;
                }

                // The category file is loaded before the material file. A missing or unreadable
                // category file throws and makes the whole check return false.
                XmlDocument mcFile = new XmlDocument();
                mcFile.Load(createSettingData.MaterialCategoryFilePath); 

                if (mcFile != null)
                {
                    // removeList collects nodes during each pass, and they are removed only
                    // afterwards. This keeps the node lists being walked from changing mid-loop.
                    // The list is cleared after each of the three passes.
                    List<XmlNode> removeList = new List<XmlNode>();
                    //素材情報データパスの確認
                    XmlDocument mFile = new XmlDocument();
                    mFile.Load(createSettingData.MaterialFilePath);
                    if (mFile != null)
                    {
                        // Each material under materials in the material file is kept or dropped.
                        // Mask entries need a bookid and coordinates naming a known book, and
                        // other kinds need their data file, plus for slides a preview, to resolve.
                        XmlNodeList noteList = mFile.DocumentElement.SelectNodes("./materials/material");
                        if (noteList != null)
                        {
                            foreach (XmlElement item in noteList)
                            {
                                // isAdd starts false, so an entry is dropped unless one of the
                                // checks below proves it usable.
                                bool isAdd = false;
                                string type = item.GetAttribute("kind");
                                string preview = item.GetAttribute("preview");
                                string isCommon = item.GetAttribute("iscommon") ?? bool.FalseString;
                                string materialId = item.GetAttribute("id");

                                // A mask needs both bookid and coordinates to be non-empty, and
                                // BookInfo built from that bookid must report HasValue.
                                if (type == "mask")//マスク画像処理
                                {
                                    String bookId = item.GetAttribute("bookid");
                                    String coordinates = item.GetAttribute("coordinates");
                                    if (!string.IsNullOrEmpty(bookId) && !string.IsNullOrEmpty(coordinates))
                                    {
                                        //書籍Idの確認
                                        BookInfo info = new BookInfo(bookId);
                                        if (info.HasValue)
                                        {
                                            isAdd = true;
                                        }
                                    }
                                }
                                else//その他素材データ確認
                                {
                                    // A missing data attribute gives an empty string. Whether that
                                    // resolves is up to CombinePath(true, ...) in
                                    // isMaterialFileExist.
                                    String materialPath = item.GetAttribute("data");
                                    //データファイルの存在確認
                                    isAdd = isMaterialFileExist(createSettingData, materialPath, isCommon);
                                    if (isAdd)
                                    {
                                        if (type == "slide")
                                        {
                                            // For a slide the preview lives in a folder named
                                            // after the data file without its extension. For
                                            // example, data "s\deck.pptx" with preview "p1.png"
                                            // checks "s\deck\p1.png".
                                            preview = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(materialPath), System.IO.Path.GetFileNameWithoutExtension(materialPath), preview);
                                            //プレビューファイルの存在確認
                                            isAdd = isMaterialFileExist(createSettingData, preview, isCommon);
                                        }
                                        else if (type == "htmlslide")
                                        {
                                            // For an htmlslide the preview sits beside the data
                                            // file. For example, data "h\index.html" with preview
                                            // "p.png" checks "h\p.png".
                                            preview = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(materialPath), preview);
                                            isAdd = isMaterialFileExist(createSettingData, preview, isCommon);
                                        }
                                    }
                                }
                                // Only entries still attached to a parent are queued, so
                                // removeNodes never has to handle a detached node.
                                if (!isAdd)
                                {
                                    //素材無しの物を削除リストに追加する
                                    if (item.ParentNode != null)
                                    {
                                        removeList.Add(item);
                                    }
                                }
                            }
                            //削除リストの削除
                            removeNodes(removeList);
                            // The second pass drops category entries whose id has no material left
                            // in the material file. This includes materials removed by the first
                            // pass.
                            removeList.Clear();

                            //素材分類情報データパスの確認
                            XmlNodeList materialList = mcFile.SelectNodes(string.Format(".//{0}", "material"));
                            foreach (XmlElement item in materialList)
                            {
                                // The XPath matches a material element whose id attribute equals
                                // the category entry's id, anywhere under the material root.
                                XmlNode target = mFile.DocumentElement.SelectSingleNode(string.Format(".//{0}[@{1}=\"{2}\"]", "material", "id", item.GetAttribute("id")));
                                if (target == null)
                                {
                                    if (item.ParentNode != null)
                                    {
                                        removeList.Add(item);
                                    }
                                }
                            }
                            //削除リストの削除
                            removeNodes(removeList);
                            removeList.Clear();

                            //削除素材の確認
                            XmlNodeList categoryList = mcFile.SelectNodes(string.Format(".//{0}", "category"));
                            // The third pass drops categories that have no material at any depth
                            // below them. This can empty a category whose only materials were
                            // removed in the second pass.
                            foreach (XmlNode item in categoryList)
                            {
                                if (item.ParentNode != null)
                                {
                                    XmlNodeList nodeList = item.SelectNodes(string.Format(".//{0}", "material"));
                                    // A category with only nested empty subcategories also counts
                                    // as empty, because the search is for material descendants and
                                    // not for child elements.
                                    if (nodeList == null || nodeList.Count <= 0)
                                    {
                                        removeList.Add(item);
                                    }
                                }
                            }
                            //削除リストの削除
                            removeNodes(removeList);
                            removeList.Clear();
                            //素材データが残っていれば、一時ファイルパスを書く
                            //素材データが残っていなければ、素材データのxmlファイルが書き換わらないので、素材情報はnullを渡す。
                            XmlNodeList mNoteList = mcFile.SelectNodes(string.Format(".//{0}", "material"));
                            // If any category material remains, both filtered documents are saved
                            // into TempPaperDirectoryPath. The settings then point at these
                            // copies, so the installed files are never rewritten.
                            if (mNoteList != null && mNoteList.Count > 0)
                            {
                                // TempPaperDirectoryPath is filled by prepareUserData. If it is
                                // null, Path.Combine throws and the whole check returns false.
                                createSettingData.ChangeMaterialFilePath(System.IO.Path.Combine(createSettingData.TempPaperDirectoryPath, "material.xml"));
                                mFile.Save(createSettingData.MaterialFilePath);

                                createSettingData.ChangeMaterialCategoryFilePath(System.IO.Path.Combine(createSettingData.TempPaperDirectoryPath, "materialcategory.xml"));
                                mcFile.Save(createSettingData.MaterialCategoryFilePath);
                            }
                            else
                            {
                               // With no materials left, MaterialFilePath becomes null and the
                               // category path stays as it was.
                               createSettingData.ChangeMaterialFilePath(null);
                            }
                            return true;
                        }
                    }
                }
                //素材データが残っていなければ、素材データのxmlファイルが書き換わらないので、素材情報はnullを渡す。
                createSettingData.ChangeMaterialFilePath(null);
                // Reached only when a loaded document yields null at one of the checks above. The
                // material path is cleared as in the empty case.
                return true;
            }
            catch
            {
                // Any load, XPath or save error lands here, and prepareLoadData turns it into its
                // material error message.
                return false;
            }
        }

        /// <summary>
        /// マテリアルファイルの存在確認
        /// </summary>
        /// <param name="createSettingData"></param>
        /// <param name="file"></param>
        /// <param name="isCommon"></param>
        /// <returns></returns>
        private bool isMaterialFileExist(BookSettingData createSettingData, string file, string isCommon)
        { 
            // Returns true when the file resolves under the chosen root. The code treats a null or
            // blank result from CombinePath(true, ...) as a missing file.
            string checkPath = null;
            // isCommon is compared to "True" ignoring case. "true" or "TRUE" resolves the file
            // under the Content folder, and anything else, including an empty value, resolves it
            // under the material data folder.
            if (string.Compare(isCommon,bool.TrueString, true) == 0)
            {
                checkPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, createSettingData.ContentDirectoryPath, file);
            }
            else
            {
                checkPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, createSettingData.MateriaDataDirectoryPath, file);
            }
            // Only the non-blank result matters here. The resolved path itself is not returned to
            // the caller.
            if (!string.IsNullOrWhiteSpace(checkPath))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 削除リスト移動
        /// </summary>
        /// <param name="removeList">削除するリスト</param>
        private void removeNodes(List<XmlNode> removeList)
        {
            // A null list is ignored. Each node is detached from its current parent.
            if (removeList != null)
            {
                foreach (XmlNode node in removeList)
                {
                    // A node whose ancestor was already removed still has its own parent, so it is
                    // detached from that detached subtree without error.
                    if (node.ParentNode != null)
                    {
                        node.ParentNode.RemoveChild(node);
                    }
                }
            }
        }
    }
}
