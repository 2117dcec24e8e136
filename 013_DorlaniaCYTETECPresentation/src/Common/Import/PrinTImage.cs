/*
 * Reads a page-image list exported by a print-making tool from the import folder and turns it into
 * an XML document of images with page numbers, or opens the target file in that tool instead.
 * LoadSprFile picks the list file from the import mode and locates it under the import folder's
 * Document subfolder. It then calls CopyPrinTImage, which fills the imageListDocument field that
 * LoadSprFile returns. Every failure shows a message box and yields null.
 */
namespace Dorlania.CYTETEC.Presentation.Common.Import
{
    /// <summary>
    /// STDB画像取込クラス
    /// </summary>
    internal class PrinTImage
    {
        /// <summary>
        /// 一時作業フォルダ
        /// </summary>
        private string tempDirectory;

        /// <summary>
        /// 取込先パス
        /// </summary>
        private string targetFilePath;

        /// <summary>
        /// インポートフォルダのパス
        /// </summary>
        private string importDirectory;

        /// <summary>
        /// イメージ情報のXmlドキュメント
        /// </summary>
        private System.Xml.XmlDocument imageListDocument;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="tempDirectory">一時作業フォルダのパス</param>
        /// <param name="targetFilePath">取込先パス</param>
        /// <param name="importDirectory">インポートフォルダのパス</param>
        public PrinTImage(string tempDirectory, string targetFilePath, string importDirectory)
        {
            // The three paths are only stored here; nothing touches the file system until
            // LoadSprFile runs.
            this.tempDirectory = tempDirectory;
            this.targetFilePath = targetFilePath;
            this.importDirectory = importDirectory;
        }

        /// <summary>
        /// SPRファイルを開く
        /// </summary>
        /// <param name="importMode">取り込みモード</param>
        /// <returns>取り込めればイメージ情報のXmlドキュメント,取り込めなければnull</returns>
        public System.Xml.XmlDocument LoadSprFile(string importMode)
        {
            string printfile = "";
            // Each text mode selects the list file to read; any unknown mode returns null without
            // a message.
            switch (importMode)
            {
                case "Whole":
                    printfile = "Document.txt";
                    break;

                case "Q":
                    printfile = "Q.txt";
                    break;

                case "QA":
                    printfile = "QA.txt";
                    break;

                case "QE":
                    printfile = "QE.txt";
                    break;

                case "E":
                    printfile = "E.txt";
                    break;

                // "PC" never yields a document: it only starts the target file and returns null
                // whether or not the launch succeeded.
                case "PC":

                    // PrinTを起動する
                    System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo(targetFilePath);
                    try
                    {
                        // A missing file and a Win32Exception from the launch get their own
                        // messages; any other exception shows its Message text.
                        System.Diagnostics.Process.Start(processStartInfo);
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        Classes.MessageBoxEx.Show((System.Windows.Window)null, "ファイルが見つからないか、Studyaid D.B.（プリント作成システム）を起動できませんでした。", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                        return null;
                    }
                    catch (System.ComponentModel.Win32Exception)
                    {
                        Classes.MessageBoxEx.Show((System.Windows.Window)null, "Studyaid D.B.（プリント作成システム）を起動できませんでした。\nお使いのパソコンに正しくインストールされているかご確認ください。", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                        return null;
                    }
                    catch (System.Exception ex)
                    {
                        Classes.MessageBoxEx.Show((System.Windows.Window)null, "ファイルの読み込みに失敗しました。\n" + ex.Message, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                        return null;
                    }
                    return null;

                default:
                    return null;
            }

            //インポートフォルダからファイルを検索
            var printXmlDirectory = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, importDirectory, "Document");
            var imageListFilePath = "";
            if (!string.IsNullOrEmpty(printXmlDirectory))
            {
                imageListFilePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, printXmlDirectory, printfile);
            }
            else
            {
                Classes.MessageBoxEx.Show((System.Windows.Window)null, "ファイルの読み込みに失敗しました。");
                return null;
            }

            //ファイルがあればコピー処理
            if (!string.IsNullOrEmpty(imageListFilePath))
            {
                try
                {
                    // This local name hides the targetFilePath field. Here it holds the returned
                    // parent-folder path, used only to test for success.
                    var targetFilePath = CopyPrinTImage(imageListFilePath);
                    if (string.IsNullOrEmpty(targetFilePath))
                    {
                        // After this message control leaves the if block, so the "not found"
                        // message below is shown as well and null is returned.
                        Classes.MessageBoxEx.Show((System.Windows.Window)null, "画像の取り込みに失敗しました。");
                    }
                    else
                    {
                        // Returns the document that CopyPrinTImage has just filled in the field.
                        return imageListDocument;
                    }
                }
                catch
                {
                    // エラー
                    Classes.MessageBoxEx.Show((System.Windows.Window)null, "ファイルの読み込みに失敗しました。");
                    // Errors thrown from CopyPrinTImage that it does not catch itself end here,
                    // such as failing to open the list file.
                    return null;
                }
            }

            // 見つからなかったとき
            Classes.MessageBoxEx.Show((System.Windows.Window)null, "読み込むために必要なファイルが見つかりませんでした。");
            return null;
        }

        /// <summary>
        /// PrinTから画像を取込む
        /// </summary>
        /// <param name="imageListFilePath">PrinTイメージリスト</param>
        /// <returns>取込んだフォルダのパス</returns>
        private string CopyPrinTImage(string imageListFilePath)
        {
            string line = "";
            string copyFile = "";
            // Each line of the list is resolved against the folder that holds the list file.
            string srcPath = System.IO.Path.GetDirectoryName(imageListFilePath);
            string returnString = null;
            if (srcPath != null)
            {
                var srcDirInfo = new System.IO.DirectoryInfo(srcPath);
                // The parent folder is what a successful call returns, because the filename
                // attributes are written relative to it.
                var parentDirInfo = srcDirInfo.Parent;
                if (srcDirInfo != null)
                {
                    //XMLドキュメントの作成
                    imageListDocument = new System.Xml.XmlDocument();
                    var rootElement = Common.Xml.Document.CreatePresentationDocument(imageListDocument, "このデータはPrinT読み込みに必要データです。直接編集は行わないでください。");
                    var imageListElement = imageListDocument.CreateElement("images");

                    // Code page 932 is Shift_JIS, the encoding the list file is read with.
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(imageListFilePath, System.Text.Encoding.GetEncoding(932)))
                    {
                        var imageCount = 1;
                        try
                        {
                            // A line naming a file that does not exist is skipped and uses no page
                            // number.
                            while ((line = sr.ReadLine()) != null)
                            {
                                copyFile = System.IO.Path.Combine(srcDirInfo.FullName, line);
                                if (System.IO.File.Exists(copyFile))
                                {
                                    var imageElement = imageListDocument.CreateElement("image");
                                    // The stored name is the list folder's own name joined to the
                                    // line, e.g. "Document\p1.png" if that folder is named
                                    // Document.
                                    imageElement.SetAttribute("filename", System.IO.Path.Combine(srcDirInfo.Name, line));
                                    // Page numbers run from 1 with no gaps. For lines a.png, x.png
                                    // and b.png where only x.png is missing, a.png gets 1 and
                                    // b.png gets 2.
                                    imageElement.SetAttribute("pageno", imageCount.ToString());
                                    imageListElement.AppendChild(imageElement);
                                    imageCount++;
                                }
                            }

                            // imageCount is still 1 only if no listed file was found, and then
                            // there is nothing to import.
                            if (imageCount == 1)
                            {
                                return null;
                            }
                            else
                            {
                                // imageCount is one past the last page, so in the example above
                                // pagecount is 2. The images element is attached to the root only
                                // on success.
                                rootElement.SetAttribute("pagecount", ((int)(imageCount - 1)).ToString());
                                rootElement.AppendChild(imageListElement);
                            }
                        }
                        catch
                        {
                            // A read error part-way through drops the whole list.
                            return null;
                        }
                    }
                    // On success the result is the full path of the list folder's parent.
                    returnString = parentDirInfo.FullName;
                }
            }
            return returnString;
        }
    }
}
