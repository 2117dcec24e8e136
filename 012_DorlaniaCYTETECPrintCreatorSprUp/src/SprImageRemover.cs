/*
 * Removes image entries from an spr archive in place, guided by list files inside its Document
 * folder. RemoveImages first copies the archive to a temporary SprHistory folder and, if asked,
 * counts the images listed in Document.txt. It then deletes, in one zip update, either every entry
 * listed there or the entries listed in the Q, E, QA and QE lists. If anything throws, the copy is
 * written back over the original, and the copy is removed at the end.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Linq;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    /// <summary>
    /// SPR ファイルに格納された印刷画像の削除クラス
    /// </summary>
    class SprImageRemover
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SprImageRemover() { }

        /// <summary>
        /// SPR ファイルに格納された印刷画像を削除し、印刷画像数を返す
        /// </summary>
        /// <param name="filePath">SPR ファイルのフルパス</param>
        /// <param name="removePrintAll">すべてのプリント画像も削除する場合は真</param>
        /// <returns>印刷画像数</returns>
        public int RemoveImages(string filePath, bool removePrintAll)
        {
            if (!File.Exists(filePath)) return 0;
            bool isFileCopy = true;
            // Creating the temporary folder is outside any try, so a failure there reaches the
            // caller.
            var tempDirPath = Path.Combine(GlobalMethod.CYTETECTempPath, "SprHistory");
            if (!Directory.Exists(tempDirPath))
            {
                Directory.CreateDirectory(tempDirPath);
            }
            var tempFilePath = Path.Combine(tempDirPath, Path.GetFileName(filePath));
            try
            {
                File.Copy(filePath, tempFilePath, true);
            }
            catch
            {
                // Without a backup the archive is never modified; only the count below is still
                // computed.
                isFileCopy = false;
            }
            int count = 0;
            try
            {
                using (var zip = new ZipFile(filePath))
                {
                    // The count is taken before any deletion, and only when removePrintAll is
                    // false; with removePrintAll the method returns 0.
                    if (!removePrintAll)
                    {
                        count = getImageCount(zip, @"Document\Document.txt");
                    }
                    if (isFileCopy)
                    {
                        // All Delete calls made by removeEntry are queued between BeginUpdate and
                        // CommitUpdate and are written to the file together at commit.
                        zip.BeginUpdate();
                        if (removePrintAll)
                        {
                            removeEntry(zip, @"Document\Document.txt");
                        }
                        else
                        {
                            removeEntry(zip, @"Document\Q.txt");
                            removeEntry(zip, @"Document\E.txt");
                            removeEntry(zip, @"Document\QA.txt");
                            removeEntry(zip, @"Document\QE.txt");
                        }
                        zip.CommitUpdate();
                    }
                }
            }
            catch
            {
                if (isFileCopy)
                {
                    try
                    {
                        // Puts back the untouched copy if counting, deleting or committing failed;
                        // a failed restore is ignored.
                        File.Copy(tempFilePath, filePath, true);
                    }
                    catch
                    {
                    }
                }
            }
            if (isFileCopy)
            {
                try
                {
                    if (File.Exists(tempFilePath))
                    {
                        File.Delete(tempFilePath);
                    }
                }
                catch
                {
                }
            }
            return count;
        }

        /// <summary>
        /// テキストファイル内のエントリを削除する
        /// </summary>
        /// <param name="zip">ZipFile</param>
        /// <param name="textFilePath">テキストファイルのエントリ名</param>
        private void removeEntry(ZipFile zip, string textFilePath)
        {
            ZipEntry txtEntry = getZipEntry(zip, textFilePath);
            if (txtEntry == null) return;
            // The list file holds one entry name per line, relative to Document\. Names with no
            // matching entry are skipped, and the list file itself stays in the archive.
            using (var stream = zip.GetInputStream(txtEntry))
            using (var sr = new StreamReader(stream))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    ZipEntry entry = getZipEntry(zip, @"Document\" + line);
                    if (entry != null)
                    {
                        zip.Delete(entry);
                    }
                }
            }
        }

        /// <summary>
        /// テキストファイル内のエントリのうち、存在するものの数を数える
        /// </summary>
        /// <param name="zip">ZipFile</param>
        /// <param name="textFilePath">テキストファイルのエントリ名</param>
        /// <returns>存在するエントリ数</returns>
        private int getImageCount(ZipFile zip, string textFilePath)
        {
            ZipEntry txtEntry = getZipEntry(zip, textFilePath);
            if (txtEntry == null) return 0;
            int count = 0;
            using (var stream = zip.GetInputStream(txtEntry))
            using (var sr = new StreamReader(stream))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    // Only listed names that exist are counted, so a list of five names of which
                    // four are present gives 4.
                    ZipEntry entry = getZipEntry(zip, @"Document\" + line);
                    if (entry != null)
                    {
                        ++count;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// エントリを取得
        /// </summary>
        /// <param name="zip">ZipFile</param>
        /// <param name="name">エントリ名</param>
        /// <returns>ZipEntry、存在しない場合は null</returns>
        private ZipEntry getZipEntry(ZipFile zip, string name)
        {
            string entryName = Dorlania.CYTETEC.Common.IO.Path.ReplaceDirectorySeparator(name);
            // A name that ends in '/' after the rewrite is treated as a folder prefix and returns
            // the first entry whose name starts with it, ignoring case; other names are looked up
            // directly with ZipFile.GetEntry.
            if (entryName.EndsWith("/"))
            {
                return zip
                    .Cast<ZipEntry>()
                    .Where(entry => entry.Name.StartsWith(entryName, StringComparison.CurrentCultureIgnoreCase))
                    .FirstOrDefault();
            }
            return zip.GetEntry(entryName);
        }
    }
}
