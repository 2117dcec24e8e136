/*
 * Saves an XmlDocument to a file path and builds the opening nodes of a new presentation document.
 * Save creates the missing folder and clears a read-only flag. On an existing target it runs
 * BookInfo.ConvertFileBookInfoToBookId on that file before writing. It reports any failure as
 * false instead of throwing. CreatePresentationDocument fills an empty document and returns the
 * root for the caller to populate.
 */
using System;
using System.Xml;
using System.IO;

using Dorlania.CYTETEC.Presentation.Common.Book;
using Dorlania.CYTETEC.Presentation.Common.IO;
using File = System.IO.File;
    
namespace Dorlania.CYTETEC.Presentation.Common.Xml {
    public static class Document {
        // XMLをパスに保存
        public static Boolean Save(XmlDocument saveDocument, String savePath) {
            try {
                if (!string.IsNullOrEmpty(savePath) && saveDocument != null) {
                    // もし保存先のフォルダが無ければ、保存先の指定をフォルダに補正
                    DirectoryInfo dirInfo = new DirectoryInfo(Path.GetDirectoryName(savePath));
                    if (!dirInfo.Exists) {
                        dirInfo.Create();
                    }

                    // もしファイルが存在して読み取り専用属性だったら通常属性に書き換える
                    FileInfo fileInfo = new FileInfo(savePath);

                    if (fileInfo.Exists && (fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
                        // Assigning Normal replaces every attribute, not only ReadOnly, so
                        // XmlDocument.Save can overwrite the file.
                        fileInfo.Attributes = FileAttributes.Normal;
                    }
                    // 保存先のファイルが存在する場合は、id番号が登録されていなて、タイトル情報が記載されていた場合はIDに変換する
                    if (File.Exists((savePath))) {
                        BookInfo.ConvertFileBookInfoToBookId(savePath);
                    }
                    
                    saveDocument.Save(savePath);
                } else {
                    // Throwing here sends invalid arguments into the catch, so they also return
                    // false.
                    throw new Exception();
                }
            } catch {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Appends a declaration, a comment and the root, so the document must be empty; a second
        /// call would add a second root and fail.
        /// </summary>
        public static XmlElement CreatePresentationDocument(XmlDocument blankDocument,string commentData="") {
            XmlDeclaration xmldecl = blankDocument.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlComment presentationComment;
            if (string.IsNullOrEmpty(commentData)) {
                presentationComment = blankDocument.CreateComment("このデータは プレゼンテーションに必要な保存データです。直接編集しないでください。");
            } else {
                presentationComment = blankDocument.CreateComment(commentData);
            }
            XmlElement presentationData = blankDocument.CreateElement("presentation");
            presentationData.SetAttribute("version", InitializePresentation.ExeVer);
            // The declaration is appended first because XML allows it only at the very start of a
            // document.
            blankDocument.AppendChild(xmldecl);
            blankDocument.AppendChild(presentationComment);
            blankDocument.AppendChild(presentationData);

            return presentationData;
        }
    }
}
