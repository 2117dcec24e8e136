/*
 * Static helpers that merge one page of XML, given as a string, into a presentation XmlDocument,
 * and that reset blind flags in such a document. Each PresenObject overload removes literal
 * backslash-n pairs, parses the string and reads the root's pageno, returning true with no change
 * when pageno is empty. It then replaces the matching page, either directly under the document
 * root or inside a mode element chosen by a mode value. Two overloads first run materialObject,
 * which copies the files referenced by Material items into a Material folder and rewrites their
 * paths. The public methods report errors by returning false instead of throwing.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;

namespace Dorlania.CYTETEC.Presentation.Common.Xml
{
    public static class Save
    {
        /// <summary>
        /// プレゼン作品情報をXmlDocumentに登録（修正）します。
        /// </summary>
        /// <param name="targetDocument">保存先のドキュメント</param>
        /// <param name="saveData">保存パック</param>
        /// <returns>処理結果</returns>
        public static bool PresenObject(XmlDocument targetDocument, string saveData, bool isNote = false, bool blankNoteMode = false)
        {
            // Null input is treated as nothing to save and is reported as success, not as failure.
            if (null == saveData || null == targetDocument) return true;

            // The C# literal "\\n" is a backslash followed by n, so this removes those
            // two-character pairs, not real line breaks.
            saveData = saveData.Replace("\\n", "");

            XmlDocument tempDocument = new XmlDocument();
            try
            {
                tempDocument.LoadXml(saveData);

                var id = tempDocument.DocumentElement.GetAttribute("pageno");
                if (string.IsNullOrEmpty(id)) return true;

                // The root is imported deeply so the copy belongs to targetDocument. It is not
                // attached yet, so an early return below adds nothing to the tree.
                var saveItem = targetDocument.ImportNode(tempDocument.DocumentElement, true);

                if (isNote)
                {
                    var gridElement = targetDocument.CreateElement("gridvisible");
                    // bool.ToString gives "True" or "False", so blankNoteMode true stores "False".
                    // The element is put before every other child of the page.
                    gridElement.SetAttribute("value", (!blankNoteMode).ToString());
                    saveItem.PrependChild(gridElement);
                }

                // The search covers the whole document, but the removal only works on a direct
                // child of the root; for a deeper match RemoveChild throws, and the catch returns
                // false.
                var page = targetDocument.SelectSingleNode("//page[@pageno='" + id + "']");
                if (page != null) targetDocument.DocumentElement.RemoveChild(page);

                // The emptiness test looks at the parsed data, not at saveItem, so the added
                // gridvisible child does not count. An empty non-note page only deletes the old
                // one, while a note page is always appended.
                if (!tempDocument.DocumentElement.HasChildNodes && !isNote) return true;

                targetDocument.DocumentElement.AppendChild(saveItem);
            }
            catch { return false; }

            return true;
        }

        /// <summary>
        /// プレゼン作品情報をXmlDocumentに登録（修正）します。
        /// </summary>
        /// <param name="targetDocument">保存先のドキュメント</param>
        /// <param name="saveData">保存パック</param>
        /// <param name="nowLayoutMode">登録先のモード</param>
        /// <param name="targetPage">登録先ページ</param>
        /// <returns>処理結果</returns>
        public static bool PresenObject(XmlDocument targetDocument, string saveData, string targetDirectory, string nowLayoutMode, int targetPage)
        {
            if (null == saveData || null == targetDocument) return true;
            saveData = saveData.Replace("\\n", "");

            XmlDocument tempDocument = new XmlDocument();
            try
            {
                tempDocument.LoadXml(saveData);

                var id = tempDocument.DocumentElement.GetAttribute("pageno");
                if (string.IsNullOrEmpty(id)) return true;

                // The page is looked up again by pageno anywhere in the parsed data. If none
                // matches, the null passes materialObject, but ImportNode then fails and the catch
                // returns false.
                var layoutElement = tempDocument.SelectSingleNode("//page[@pageno='" + id + "']");

                // Material paths are rewritten on the source node before import, so the imported
                // copy carries the new paths. A folder that cannot be created aborts the save with
                // false.
                if (!materialObject(layoutElement, targetDirectory)) return false;

                var saveItem = targetDocument.ImportNode(layoutElement, true);

                // The page is wrapped in a new mode element for this layout mode. The wrapper is
                // only attached when the document has no such mode yet; otherwise appending
                // saveItem below moves the page out of it.
                var saveMode = targetDocument.CreateElement("mode");
                saveMode.SetAttribute("value", nowLayoutMode);
                saveMode.AppendChild(saveItem);

                var docModeNode = targetDocument.SelectSingleNode("/presentation/mode[@value='" + nowLayoutMode + "']");
                if (docModeNode != null)
                {
                    // The old page is matched by the targetPage argument, not by the pageno read
                    // from the data, so the two can differ. With no quotes, XPath compares the
                    // attribute as a number, e.g. pageno "03" matches targetPage 3.
                    var oldPage = docModeNode.SelectSingleNode("page[@pageno=" + targetPage + "]");

                    if (oldPage != null)
                    {
                        docModeNode.RemoveChild(oldPage);

                        // An empty new page only deletes the old one. The mode element is also
                        // removed once it has no children left, so no empty mode stays behind.
                        if (!saveItem.HasChildNodes)
                        {
                            if (!docModeNode.HasChildNodes && docModeNode.ParentNode != null) docModeNode.ParentNode.RemoveChild(docModeNode);
                        }
                        else
                        {
                            docModeNode.AppendChild(saveItem);
                        }
                    }
                    else
                    {
                        // With no old page, the new page is appended even when it has no children.
                        docModeNode.AppendChild(saveItem);
                    }
                }
                else
                {
                    // This is the first page for this mode, so the whole wrapper is added to the
                    // root, even when the page is empty.
                    targetDocument.DocumentElement.AppendChild(saveMode);
                }
            }
            catch { return false; }

            return true;
        }

        /// <summary>
        /// プレゼン作品情報をXmlDocumentに登録（修正）します。
        /// </summary>
        /// <param name="targetDocument">保存先のドキュメント</param>
        /// <param name="saveData">保存パック</param>
        /// <param name="nowLayoutMode">登録先のモード</param>
        /// <param name="imagefileName">登録先の画像ファイル名</param>
        /// <returns>処理結果</returns>
        public static bool PresenObject(XmlDocument targetDocument, string saveData, string targetDirectory, string nowLayoutMode, string imagefileName)
        {
            if (null == saveData || null == targetDocument) return true;
            saveData = saveData.Replace("\\n", "");

            XmlDocument tempDocument = new XmlDocument();
            try
            {
                tempDocument.LoadXml(saveData);

                var id = tempDocument.DocumentElement.GetAttribute("pageno");
                if (string.IsNullOrEmpty(id)) return true;

                var layoutElement = tempDocument.SelectSingleNode("//page[@pageno='" + id + "']");

                if (!materialObject(layoutElement, targetDirectory)) return false;

                // The cast gives access to SetAttribute. The filename stamped here is the key that
                // the match below uses in place of pageno.
                var saveItem = targetDocument.ImportNode(layoutElement, true) as System.Xml.XmlElement;

                var saveMode = targetDocument.CreateElement("mode");
                saveMode.SetAttribute("value", nowLayoutMode);
                saveMode.AppendChild(saveItem);
                saveItem.SetAttribute("filename", imagefileName);

                var docModeNode = targetDocument.SelectSingleNode("/presentation/mode[@value='" + nowLayoutMode + "']");
                if (docModeNode != null)
                {
                    // Every page with the same file name is removed, so duplicates collapse to the
                    // single new page. The name goes between double quotes, as in
                    // TmxImageWindow.getObjectData, so an apostrophe in it keeps the XPath valid.
                    var oldPages = docModeNode.SelectNodes("page[@filename=\"" + imagefileName + "\"]");

                    if (oldPages.Count > 0)
                    {
                        foreach (XmlNode oldPage in oldPages)
                            docModeNode.RemoveChild(oldPage);

                        // These are the same rules as the page-number overload: an empty new page
                        // only deletes the old ones, and a mode left without children is dropped.
                        if (!saveItem.HasChildNodes)
                        {
                            if (!docModeNode.HasChildNodes && docModeNode.ParentNode != null) docModeNode.ParentNode.RemoveChild(docModeNode);
                        }
                        else
                        {
                            docModeNode.AppendChild(saveItem);
                        }
                    }
                    else
                    {
                        docModeNode.AppendChild(saveItem);
                    }
                }
                else
                {
                    targetDocument.DocumentElement.AppendChild(saveMode);
                }
            }
            catch { return false; }

            return true;
        }

        /// <summary>
        /// プレゼン作品情報をXmlDocumentに登録（修正）します。
        /// </summary>
        /// <param name="targetDocument">保存先のドキュメント</param>
        /// <param name="saveData">保存パック</param>
        /// <param name="targetDirectory">保存先のディレクトリ</param>
        /// <param name="targetPage">登録先ページ</param>
        /// <returns>処理結果</returns>
        public static bool PresenObject(XmlDocument targetDocument, string saveData, string targetDirectory, int targetPage)
        {
            if (null == saveData || null == targetDocument) return true;

            saveData = saveData.Replace("\\n", "");

            XmlDocument tempDocument = new XmlDocument();
            try
            {
                tempDocument.LoadXml(saveData);

                var id = tempDocument.DocumentElement.GetAttribute("pageno");
                if (string.IsNullOrEmpty(id)) return true;

                var saveItem = targetDocument.ImportNode(tempDocument.DocumentElement, true);

                var page = targetDocument.SelectSingleNode("//page[@pageno='" + id + "']");
                if (page != null) targetDocument.DocumentElement.RemoveChild(page);

                // There is no note case here, so an empty incoming page always deletes the old
                // root-level page and adds nothing.
                if (!tempDocument.DocumentElement.HasChildNodes) return true;

                targetDocument.DocumentElement.AppendChild(saveItem);
            }
            catch { return false; }

            return true;
        }

        /// <summary>
        /// プレゼン作品情報をXmlDocumentに登録（修正）します。
        /// </summary>
        /// <param name="targetDocument">保存先のドキュメント</param>
        /// <param name="saveData">保存パック</param>
        /// <param name="targetPage">登録先ページ</param>
        /// <returns>処理結果</returns>
        public static bool PresenObject(XmlDocument targetDocument, string saveData, int targetPage)
        {
            if (null == saveData || null == targetDocument) return true;

            saveData = saveData.Replace("\\n", "");

            XmlDocument tempDocument = new XmlDocument();
            try
            {
                tempDocument.LoadXml(saveData);

                var id = tempDocument.DocumentElement.GetAttribute("pageno");
                if (string.IsNullOrEmpty(id)) return true;

                // There is no Material step in this overload, so file paths inside the page are
                // stored as given.
                var layoutElement = tempDocument.SelectSingleNode("//page[@pageno='" + id + "']");

                var saveItem = targetDocument.ImportNode(layoutElement, true);

                var saveMode = targetDocument.CreateElement("mode");
                saveMode.SetAttribute("value", "");
                saveMode.AppendChild(saveItem);

                // The mode with an empty value attribute keeps these pages apart from pages saved
                // under a named layout mode.
                var docModeNode = targetDocument.SelectSingleNode("/presentation/mode[@value='']");
                if (docModeNode != null)
                {
                    // As in the layout-mode overload, the old page is found by the numeric
                    // targetPage, not by the pageno in the data.
                    var oldPage = docModeNode.SelectSingleNode("page[@pageno=" + targetPage + "]");

                    if (oldPage != null)
                    {
                        docModeNode.RemoveChild(oldPage);

                        if (!saveItem.HasChildNodes)
                        {
                            if (!docModeNode.HasChildNodes && docModeNode.ParentNode != null) docModeNode.ParentNode.RemoveChild(docModeNode);
                        }
                        else
                        {
                            docModeNode.AppendChild(saveItem);
                        }
                    }
                    else
                    {
                        docModeNode.AppendChild(saveItem);
                    }
                }
                else
                {
                    targetDocument.DocumentElement.AppendChild(saveMode);
                }
            }
            catch { return false; }

            return true;
        }

        /// <summary>
        /// Copies each file referenced by a Material item into the Material folder and points the
        /// item's filepath value at the copy. It returns false only when the folder cannot be
        /// created; a null node or a failed copy still gives true.
        /// </summary>
        private static bool materialObject(XmlNode saveNode, string targetDirectory)
        {
            if (null != saveNode)
            {
                string newFilename = "";
                string newFileFullName = "";

                var materialDirectoryPath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, new string[] { targetDirectory, "Material" });
                var dir = new DirectoryInfo(materialDirectoryPath);

                if (null == dir) return false;
                // Create does nothing when the folder already exists. Any exception, such as one
                // for an invalid path, makes the whole save fail.
                try { dir.Create(); }
                catch { return false; }

                // The path starts with //, so it searches the whole document that owns saveNode,
                // not only the subtree of saveNode.
                var nodes = saveNode.SelectNodes("//objectname[text()='Material']/parent::item/filepath");
                // The matches are copied into a list first, so removing items inside the loop
                // cannot affect the enumeration.
                foreach (XmlElement node in nodes.Cast<XmlElement>().ToList())
                {
                    var filepath = node.GetAttribute("value");

                    if (string.IsNullOrEmpty(filepath)) continue;

                    // A file already in the Material folder is not copied again; only its path is
                    // made relative, e.g. D:\p\Material\x.mat becomes Material\x.mat.
                    if (dir.FullName == Path.GetDirectoryName(filepath))
                    {
                        node.SetAttribute("value", filepath.Replace(dir.FullName, "Material"));
                        continue;

                    }
                    else if (File.Exists(filepath))
                    {
                        // Each copy gets a random name with the .mat extension, so two sources
                        // with the same file name get separate copies, and the original extension
                        // is dropped.
                        newFilename = Path.ChangeExtension(Path.GetRandomFileName(), ".mat");
                        newFileFullName = Dorlania.CYTETEC.Common.IO.Path.CombinePath(false, new string[] { dir.FullName, newFilename });

                        if (!IO.File.Copy(filepath, newFileFullName, true, FileAttributes.Normal))
                        {
                            // After a failed copy the node keeps its original path.
                            newFileFullName = "";
                        }
                        else
                        {
                            // The stored value joins the folder's own name with the new file name,
                            // e.g. Material\abc.mat, so the path is relative to the target
                            // directory.
                            node.SetAttribute("value", Path.Combine(dir.Name, newFilename));
                        }
                    }
                    else
                    {
                        // A referenced file that does not exist removes its whole item element
                        // from its parent, not just the filepath child.
                        var tempNode = node.ParentNode.ParentNode;
                        if (null != tempNode) tempNode.RemoveChild(node.ParentNode);
                        continue;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// XmlDocumentに格納したレイアウトのブラインド設定を解除します。
        /// </summary>
        /// <param name="targetDocument">プレゼン作品情報を格納したドキュメント</param>
        public static bool DeleteBlindVisibleStatus(XmlDocument targetDocument)
        {
            // Unlike PresenObject, a null document counts as failure here.
            if (null == targetDocument) return false;

            try
            {
                // Every status element anywhere in the document is selected, so all layouts and
                // modes are handled in one call.
                var nodes = targetDocument.SelectNodes("//status");

                Dorlania.CYTETEC.Common.Xml.Attribute.AddAttributeData(nodes, "visible", "true");
                Dorlania.CYTETEC.Common.Xml.Attribute.AddAttributeData(nodes, "alpha", "1");
            }
            catch { return false; }

            return true;
        }

        /// <summary>
        /// XmlDocumentに格納したリンクのブラインド設定を解除します。
        /// </summary>
        /// <param name="targetDocument">プレゼン作品情報を格納したドキュメント</param>
        public static bool ReloadLinkBlindStatus(XmlDocument targetDocument)
        {
            if (null == targetDocument) return false;

            try
            {
                // Selects every link element that has a kind child whose text is exactly "blind".
                var nodes = targetDocument.SelectNodes("//kind[text()='blind']/parent::link");

                foreach (XmlElement node in nodes)
                {
                    // Only a direct status child is checked. A link without one gets a new empty
                    // status element, so the visible flag always has a place.
                    var statusNode = node.SelectSingleNode("./status") as XmlElement;
                    if (null == statusNode)
                    {
                        statusNode = targetDocument.CreateElement("status");
                        node.AppendChild(statusNode);
                    }

                    // Only visible is set here; an alpha attribute already on the status element
                    // is left unchanged.
                    statusNode.SetAttribute("visible", "true");
                }
            }
            catch { return false; }

            return true;
        }
    }
}
