/*
 * Packs and unpacks password-protected zip archives whose entry names are Shift_JIS, at the path
 * held in FileName. ExtractSobsData creates a fresh, randomly named subfolder under the given
 * directory through createRandomNameDirecory. It then extracts only the entries that
 * isInsideDirectory places inside that subfolder, and returns the subfolder path or null.
 * SaveSobsFile zips a directory's contents into FileName after handing its work and temp
 * subfolders to DeleteDirectory. Both methods use the same encoding and password, so an archive
 * saved here can be read back, and both do nothing until FileName holds a non-empty path.
 */
using System.Text;
using Ionic.Zip;
using Dorlania.CYTETEC.Presentation.Common.IO;

namespace Dorlania.CYTETEC.Presentation.Common.Import
{
    /// <summary>
    /// レガシーコンテンツのファイルＩＯ
    /// </summary>
    public class SobsFile
    {
        /// <summary>
        /// Sobsファイルパス
        /// </summary>
        private string fileName;
        /// <summary>
        /// Sobsファイルパス
        /// </summary>
        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                // An empty string is stored as null, so the IsNullOrEmpty guards in both public
                // methods treat an unset path and an empty one the same way.
                if (!string.IsNullOrEmpty(value))
                {
                    fileName = value;
                }
                else
                {
                    fileName = null;
                }
            }
        }

        /// <summary>
        /// 文字コード
        /// </summary>
        private System.Text.Encoding shift_jisEncoding = System.Text.Encoding.GetEncoding("shift_jis");

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SobsFile()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sobsFilePath"></param>
        public SobsFile(string sobsFilePath)
        {
            // Assigns through the property rather than the field, so an empty path passed here
            // also becomes null.
            this.FileName = sobsFilePath;
        }

        /// <summary>
        /// 指定したディレクトリにsobsファイルを展開する
        /// </summary>
        /// <param name="targetDirectoryPath"></param>
        /// <returns>Sobsファイルが展開されたディレクトリパス</returns>
        public string ExtractSobsData(string targetDirectoryPath)
        {
            // Null is the only failure result of this method, whether the archive path is missing,
            // the target is bad, or extraction throws.
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            string path = null;
            // 展開先ディレクトリの存在確認
            System.IO.DirectoryInfo dir;
            try
            {
                // A malformed target such as null, empty or containing invalid characters makes
                // the constructor throw, and that is turned into a null result.
                dir = new System.IO.DirectoryInfo(targetDirectoryPath);
            }
            catch
            {
                return path;
            }
            if (!dir.Exists)
            {
                return path;
            }
            System.IO.DirectoryInfo randomDirectory;
            try
            {
                // Extraction goes into a new subfolder rather than into the target itself, so each
                // call gets its own empty location; the helper reports its own failures as null,
                // which the check below handles.
                randomDirectory = createRandomNameDirecory(targetDirectoryPath);
            }
            catch
            {
                return null;
            }
            if (randomDirectory != null && System.IO.Directory.Exists(randomDirectory.FullName))
            {
                //ZIPファイルを指定する
                Ionic.Zip.ReadOptions options = new Ionic.Zip.ReadOptions()
                {
                    // ファイル名の文字コードを指定する
                    Encoding = this.shift_jisEncoding
                };
                // Sobsの展開
                try
                {
                    // Entry names are decoded as Shift_JIS through the read options; if no
                    // readable archive exists at FileName, Read throws and the result becomes
                    // null.
                    using (ZipFile sobsZipFile = Ionic.Zip.ZipFile.Read(this.FileName, options))
                    {
                        // The same overwrite action is passed to every Extract call below, so a
                        // file already present in the subfolder is replaced without prompting.
                        sobsZipFile.ExtractExistingFile = Ionic.Zip.ExtractExistingFileAction.OverwriteSilently;
                        // This must match the password written by SaveSobsFile, or the encrypted
                        // entries cannot be decrypted and the catch returns null.
                        sobsZipFile.Password = "SOBS_ARCHIVE_PASSWORD";
                        //全て解凍する
                        foreach (ZipEntry zipEntry in sobsZipFile)
                        {
                            // An entry whose resolved path would leave the subfolder, such as one
                            // named ../a.txt, is skipped silently while the remaining entries
                            // still extract.
                            if (!isInsideDirectory(randomDirectory.FullName, zipEntry.FileName))
                            {
                                continue;
                            }
                            zipEntry.Extract(randomDirectory.FullName, sobsZipFile.ExtractExistingFile);
                        }
                        // The path is set only after every entry has been processed; any exception
                        // from Read or Extract jumps to the catch and leaves the result null.
                        path = randomDirectory.FullName;
                    }
                }
                catch
                {
                    path = null;
                }
            }

            return path;
        }

        /// <summary>
        /// エントリの展開先が指定ディレクトリ内に収まるか調べる
        /// </summary>
        /// <param name="baseDirectory">展開先ディレクトリパス</param>
        /// <param name="entryName">エントリ名</param>
        /// <returns>ディレクトリ内ならtrue</returns>
        private static bool isInsideDirectory(string baseDirectory, string entryName)
        {
            // Full paths resolve relative segments, so the prefix test below compares real
            // locations rather than raw text.
            string basePath = System.IO.Path.GetFullPath(baseDirectory);
            // The trailing separator stops a sibling folder from passing: base C:\t\abc becomes
            // C:\t\abc\, so C:\t\abc2\x.txt no longer matches the prefix.
            if (!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                basePath += System.IO.Path.DirectorySeparatorChar;
            }
            // Combine returns entryName unchanged when it is rooted, so an absolute name is judged
            // by its own location. Example: base C:\t\x\ with ../y.txt resolves to C:\t\y.txt and
            // fails the test.
            string entryPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, entryName));
            // Case is ignored, which matches how Windows compares paths.
            return entryPath.StartsWith(basePath, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 指定したディレクトリをsobsファイルに圧縮して保存する
        /// </summary>
        /// <param name="targetDirectoryPath"></param>
        /// <returns>成功?</returns>
        public bool SaveSobsFile(string targetDirectoryPath)
        {
            // Without a target archive path nothing is written and the method returns false.
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }
            bool success = false;
            System.IO.DirectoryInfo dir;
            try
            {
                dir = new System.IO.DirectoryInfo(targetDirectoryPath);
            }
            catch
            {
                return false;
            }
            // The work and temp subfolders are handed to DeleteDirectory before zipping so that
            // AddDirectory below does not take them in; this runs even when the directory turns
            // out not to exist.
            Dorlania.CYTETEC.Presentation.Common.IO.Directory.DeleteDirectory(new System.IO.DirectoryInfo(System.IO.Path.Combine(targetDirectoryPath, "work")), true);
            Dorlania.CYTETEC.Presentation.Common.IO.Directory.DeleteDirectory(new System.IO.DirectoryInfo(System.IO.Path.Combine(targetDirectoryPath, "temp")), true);
            if (dir.Exists)
            {
                // Entry names are written as Shift_JIS, the same encoding that ExtractSobsData
                // reads with.
                using (Ionic.Zip.ZipFile sobsZipFile = new Ionic.Zip.ZipFile(this.shift_jisEncoding))
                {
                    sobsZipFile.Password = "SOBS_ARCHIVE_PASSWORD";
                    try
                    {
                        // The empty archive path puts the directory's contents at the archive root
                        // instead of under a folder named after the directory.
                        sobsZipFile.AddDirectory(dir.FullName, "");
                        // Any failure while adding or saving is reported as false rather than as
                        // an exception.
                        sobsZipFile.Save(this.FileName);
                        success = true;
                    }
                    catch
                    {
                        //失敗
                        success = false;
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// 指定したディレクトリにランダムディレクトリを作成する
        /// </summary>
        /// <param name="targetDirectory">作成するディレクトリパス</param>
        /// <returns>作成できたときはランダムに作成されたパス。それ以外はNULL</returns>
        private System.IO.DirectoryInfo createRandomNameDirecory(string targetDirectory)
        {
            // 指定ディレクトリにランダムディレクトリを作成する
            string randomDirectoryName = System.IO.Path.GetRandomFileName();
            // GetRandomFileName yields a random 8.3-style name such as abcdefgh.ijk, so a clash
            // with an existing folder is unlikely but is still checked.
            string path = System.IO.Path.Combine(targetDirectory, randomDirectoryName);
            System.IO.DirectoryInfo randomDirectory;
            try
            {
                randomDirectory = new System.IO.DirectoryInfo(path);
            }
            catch
            {
                return null;
            }
            //ディレクトリが存在したら2回だけやってみる
            if(randomDirectory.Exists)
            {
                // Only one retry is made with a fresh name; if that folder also exists, the method
                // gives up and returns null.
                randomDirectoryName = System.IO.Path.GetRandomFileName();
                path = System.IO.Path.Combine(targetDirectory, randomDirectoryName);
                try
                {
                    randomDirectory = new System.IO.DirectoryInfo(path);
                }
                catch
                {
                    return null;
                }
                //さらにあったら失敗
                if(randomDirectory.Exists)
                {
                    return null;
                }
            }

            try
            {
                // Creation errors such as a missing parent, denied access or an invalid path come
                // back as null rather than as thrown exceptions, so callers only need to test for
                // null.
                randomDirectory.Create();
            }
            catch
            {
                return null;
            }
            return randomDirectory;
        }
    }
}
