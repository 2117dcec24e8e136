/*
 * Turns a tmx import into a page list, and in one mode launches an external program instead. In
 * the "TM" mode the target file is checked against the running start type and handed to the
 * external test program, and nothing is returned. In any other mode, the start and end page names
 * from tmxInfo bound a scan of numbered PNG names. LoadTmxFile fills fileList, then CopyTmxImage
 * reads it, keeps the names whose files exist beside tmxInfo's XML file, and records them in
 * imageListDocument with consecutive page numbers. That document is what a successful non-TM load
 * returns, and each failure returns null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using System.Xml;

using Dorlania.CYTETEC.Common.SprOperator;

using Dorlania.CYTETEC.Presentation.Classes;
using System.Diagnostics;

namespace Dorlania.CYTETEC.Presentation.Common.Import
{
    /// <summary>
    /// ---Tmx画像読込処理クラス
    /// </summary>
    internal class TmxImage
    {
        /// <summary>
        /// --テンポラリファイルの格納ディレクトリ
        /// </summary>
        private string tempDirectory = null;
        /// <summary>
        /// --ターゲットファイルパス
        /// </summary>
        private string targetFilePath = null;
        /// <summary>
        /// --ターゲットファイルディレクトリ
        /// </summary>
        private string importDirectory = null;
        /// <summary>
        /// --画像ファイルリスト
        /// </summary>
        private XmlDocument imageListDocument = null;
        /// <summary>
        /// --Tmx情報
        /// </summary>
        private ClassInfoXml tmxInfo = null;
        /// <summary>
        /// --ファイルリスト
        /// </summary>
        private List<string> fileList = null;

        /// <summary>
        /// ---Tmx画像読込処理クラスコンストラクター
        /// </summary>
        /// <param name="tempDirectory">テンポラリファイルの格納ディレクトリ</param>
        /// <param name="targetFilePath">ターゲットファイルパス</param>
        /// <param name="importDirectory">ターゲットファイルディレクトリ</param>
        /// <param name="tmxInfo">Tmx情報</param>
        public TmxImage(string tempDirectory, string targetFilePath, string importDirectory, ClassInfoXml tmxInfo)
        {
            // Only stores the arguments; nothing is read from disk until LoadTmxFile runs.
            this.tempDirectory = tempDirectory;
            this.targetFilePath = targetFilePath;
            this.importDirectory = importDirectory;
            this.tmxInfo = tmxInfo;
        }

        /// <summary>
        /// ---Tmx画像を読み込む
        /// </summary>
        /// <param name="importMode">読み込みモード</param>
        /// <param name="selectClassNo">選択クラス番号</param>
        /// <returns>imagesタグドキュメント情報</returns>
        public XmlDocument LoadTmxFile(string importMode, int selectClassNo)
        {
            // This branch hands the file to another program rather than importing pages, so it
            // returns null on every path, including a successful launch.
            if (importMode == "TM")
            {
                // An empty combined path is treated as a failure by the check right below.
                string executePath = Dorlania.CYTETEC.Common.IO.Path.CombinePath(true, new string[]
                        {
                            InitializePresentation.ExePath,
                            "../Test/cytetec_test.exe"
                        });

                if (string.IsNullOrEmpty(executePath))
                {
                    MessageBoxEx.Show(null, "ファイルの読み込みに失敗しました。\n"
                        , MessageBoxButton.OK, MessageBoxImage.Warning);
                    return null;
                }

                // スタートタイプのチェック
                string extension = System.IO.Path.GetExtension(this.targetFilePath);

                // 選択可能ファイルかチェック
                if (string.Compare(".tmex", extension, true) == 0)
                {
                    if (InitializePresentation.StartType != ConstMembers.StartType.English)
                    {
                        MessageBoxEx.Show(null, "指定したファイルは英語の小テスト作成システムでのみ開く事が出来ます。\n"
                            , MessageBoxButton.OK, MessageBoxImage.Information);
                        return null;
                    }
                }
                else if (string.Compare(".tmcx", extension, true) == 0)
                {
                    if (InitializePresentation.StartType != ConstMembers.StartType.Social)
                    {
                        MessageBoxEx.Show(null, "指定したファイルは社会の小テスト作成システムでのみ開く事が出来ます。\n"
                            , MessageBoxButton.OK, MessageBoxImage.Information);
                        return null;
                    }
                }
                else
                {
                    return null;
                }

                if (string.IsNullOrEmpty(this.targetFilePath))
                {
                    MessageBoxEx.Show(null, "ファイルの読み込みに失敗しました。\n"
                        , MessageBoxButton.OK, MessageBoxImage.Warning);
                    return null;
                }

                try
                {
                    // A running cytetec_test is reused through its first instance, given only the
                    // quoted file path; otherwise the executable starts with the quoted path as
                    // its argument, so a path with spaces stays one argument.
                    Process[] processes = Process.GetProcessesByName("cytetec_test");

                    if (processes.Length == 0)
                    {
                        Process.Start(new ProcessStartInfo(executePath, "\"" + this.targetFilePath + "\""));
                    }
                    else
                    {
                        ProcessStartInfo psInfo = new ProcessStartInfo("\"" + this.targetFilePath + "\"");
                        processes[0].StartInfo = psInfo;
                        processes[0].Start();
                    }
                }
                catch (FileNotFoundException)
                {
                    MessageBoxEx.Show(null, "ファイルが見つからないか、Studyaid D.B. 小テスト作成システムを起動できませんでした。",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    return null;
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    MessageBoxEx.Show(null, "Studyaid D.B. 小テスト作成システムを起動できませんでした。\nお使いのパソコンに正しくインストールされているかご確認ください。",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                    return null;
                }
                catch (Exception e)
                {
                    // 例外発生時、エラーメッセージを返し処理終了。
                    MessageBoxEx.Show(null, "ファイルの読み込みに失敗しました。\n" + e.Message,
                        MessageBoxButton.OK, MessageBoxImage.Warning);

                    return null;
                }

                return null;
            }
            else
            {
                // 対象ファイルの取得
                this.fileList = new List<string>();

                string fileName = null;
                // A selectClassNo of 0 uses the overloads without a class number; any other value
                // is passed on to pick that class's range.
                string startFileName = selectClassNo == 0 
                    ? this.tmxInfo.GetStartFile(importMode)
                    : this.tmxInfo.GetStartFile(importMode, selectClassNo);

                string endFileName = selectClassNo == 0 
                    ? this.tmxInfo.GetEndFile(importMode)
                    : this.tmxInfo.GetEndFile(importMode, selectClassNo);

                // readStart marks that the scan is inside the start..end range. imageTag records
                // that the current name was already added as the start page, so it is not added
                // twice when start and end are the same file.
                bool readStart = false;
                bool imageTag = false;

                // Names are the mode plus a five-digit index plus ".png". For mode M, a start of
                // M00003.png and an end of M00005.png give M00003, M00004 and M00005. If the end
                // name is never met, every name from the start up to M10000.png is listed.
                for (int i = 1; i <= 10000; ++i)
                {
                    imageTag = false;
                    fileName = importMode + i.ToString("00000") + ".png";

                    // スタートページ発見
                    if (!readStart && string.Compare(fileName, startFileName, true) == 0)
                    {
                        this.fileList.Add(fileName);
                        imageTag = true;
                        readStart = true;
                    }

                    if (readStart)
                    {
                        if (string.Compare(fileName, endFileName, true) == 0)
                        {
                            if (!imageTag)
                            {
                                this.fileList.Add(fileName);
                            }

                            break;
                        }
                        else
                        {
                            if (!imageTag)
                            {
                                this.fileList.Add(fileName);
                            }
                        }
                    }
                }

                // 有効ページが0ページならば処理終了
                if (this.fileList.Count == 0)
                {
                    return null;
                }

                // イメージコピー
                string returnValue = this.CopyTmxImage();

                // When the image list cannot be built, this message is shown, and then the one
                // after the branch is shown as well, before null is returned.
                if (string.IsNullOrEmpty(returnValue))
                {
                    MessageBoxEx.Show(null, "画像の取り込みに失敗しました。");
                }
                else
                {
                    // Xml保存用ドキュメントを返します。
                    return this.imageListDocument;
                }
            }

            // Reached only after a failed CopyTmxImage, since every other path has already
            // returned.
            MessageBoxEx.Show(null, "読み込むために必要なファイルが見つかりませんでした。");
            return null;
        }

        /// <summary>
        /// ---Tmx画像の一覧ドキュメントを作成する
        /// </summary>
        /// <returns>クラスディレクトリパス</returns>
        private string CopyTmxImage()
        {
            string filePath = "";

            // 取り込み元ディレクトリ
            string directoryPath = Path.GetDirectoryName(this.tmxInfo.xmlPath);
                        
            string returnValue = null;

            if (directoryPath != null)
            {
                DirectoryInfo importInfo = new DirectoryInfo(directoryPath);
                // The parent folder's full path is the success value. LoadTmxFile only checks it
                // for emptiness.
                DirectoryInfo classInfo = importInfo.Parent;

                if (importInfo != null)
                {
                    // The document is rebuilt on each call, so it holds only the pages found in
                    // this run.
                    this.imageListDocument = new XmlDocument();

                    XmlElement presentationElement = Dorlania.CYTETEC.Presentation.Common.Xml.Document.CreatePresentationDocument(
                        this.imageListDocument, "このデータはPrinT読み込みに必要データです。直接編集は行わないでください。");

                    XmlElement imagesElement = this.imageListDocument.CreateElement("images");
                    
                    XmlElement imageElement;
                    int count = 1;

                    // Listed names whose file is absent are skipped without leaving a gap in
                    // pageno. For example, if M00004.png is missing from M00003..M00005, M00005
                    // gets pageno 2.
                    foreach (string fileName in this.fileList)
                    {
                        filePath = Path.Combine(importInfo.FullName, fileName);

                        if (File.Exists(filePath))
                        {
                            imageElement = this.imageListDocument.CreateElement("image");
                            // The filename is stored relative to the parent folder, as the import
                            // folder's own name combined with the file name.
                            imageElement.SetAttribute("filename", Path.Combine(importInfo.Name, fileName));
                            imageElement.SetAttribute("pageno", count.ToString());

                            imagesElement.AppendChild(imageElement);

                            count++;
                        }
                    }

                    // If count is still 1, no listed file existed. Returning null makes
                    // LoadTmxFile report a failure, even though imageListDocument was already
                    // replaced.
                    if (count == 1)
                    {
                        return null;
                    }

                    // count ends one past the last pageno, so three found images give a pagecount
                    // of 3.
                    presentationElement.SetAttribute("pagecount", (count - 1).ToString());

                    presentationElement.AppendChild(imagesElement);
                                        
                    returnValue = classInfo.FullName;
                }
            }

            return returnValue;
        }
    }
}
