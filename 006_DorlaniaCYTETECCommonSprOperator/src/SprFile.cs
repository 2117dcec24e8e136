/*
 * Packs and unpacks a password-protected ZIP archive with SharpZipLib. CreateSprFile and
 * SaveSprFile write the archive from a folder, while ExtractSprData, GetFile and GetDirectory copy
 * all or part of it into an existing folder. FileName holds the path of the archive being read or
 * saved, and the other methods check it first and return null or false when it is unset. Every
 * archive operation first sets the library-wide ZipStrings.CodePage to Shift_JIS so that entry
 * names are encoded and decoded the same way. Errors become a message, null or false rather than
 * exceptions, and CheckNewData and CheckPresenData classify an archive by which entries it
 * contains.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

namespace Dorlania.CYTETEC.Common.SprOperator
{
    /// <summary>
    /// Sprファイルのオペレータクラス
    /// </summary>
    public class SprFile
    {
        #region 公開プロパティ

        /// <summary>
        /// Fileのファイルパスを取得、または設定する。
        /// </summary>
        private string fileName = null;
        /// <summary>
        /// An empty string is stored as null, so every method's IsNullOrEmpty check on fileName
        /// reduces to a null check.
        /// </summary>
        public string FileName
        {
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this.fileName = value;
                }
                else
                {
                    this.fileName = null;
                }
            }

            get { return this.fileName; }
        }

        #endregion

        /// <summary>
        /// SharpZipLibを利用すると、文字列の部分が文字化けするので、
        /// 回避する。
        /// </summary>
        private Encoding shift_jisEncoding = Encoding.GetEncoding("shift_jis");

        #region コンストラクタ/デストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SprFile()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sprFilePath">[in] *.sprファイルパス</param>
        public SprFile(string sprFilePath)
        {
            // Goes through the setter, so an empty path leaves FileName null.
            this.FileName = sprFilePath;
        }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// Sprファイルを作成する。
        /// </summary>
        /// <param name="savePrtFilePath">[in] Printファイルのパス</param>
        /// <param name="createSprFilePath">[in] 出力先のSprファイルのパス</param>
        /// <returns>正常に終了した場合は null 、異常が発生した場合はエラーメッセージを返す。</returns>
        public string CreateSprFile(string savePrtFilePath, string createSprFilePath)
        {
            // Only null is rejected here; an empty output path reaches the ZIP step, and that
            // step's exception message is returned.
            if (createSprFilePath == null)
            {
                return "保存するSprのファイル名が指定されていません。";
            }
            if (string.IsNullOrEmpty(savePrtFilePath))
            {
                return "PrinTが指定されていません。";
            }
            //Sprは「Document.prt」固定
            if (Path.GetFileName(savePrtFilePath).ToUpper() != "Document.prt".ToUpper())
            {
                return "指定したPrinTファイル名が「Document.prt」ではありません";
            }

            // The name check above compares upper-cased names, so document.PRT also passes.
            FileInfo prtFileInfo;
            try
            {
                prtFileInfo = new FileInfo(savePrtFilePath);
            }
            catch
            {
                return "保存するPrinTファイル情報の取得に失敗しました。";
            }
            if (!prtFileInfo.Exists)
            {
                return "保存するPrinTファイルが存在しませんでした。";
            }

            DirectoryInfo zipDirectoryPath;
            try
            {
                // The archive is built from the whole folder that contains Document.prt, not from
                // that file alone.
                zipDirectoryPath = prtFileInfo.Directory;
            }
            catch
            {
                return "一時ディレクトリ情報の取得に失敗しました。";
            }

            string errorMessage = null;
            try
            {
                // ZipStrings.CodePage is a static library setting, so it is set again right before
                // each operation.
                ZipStrings.CodePage = shift_jisEncoding.CodePage;
                // FastZip's recursive CreateZip also takes subfolders, and the filter excludes
                // names ending in .sprx; unlike FastZipEx, FastZip does not store empty folders.
                FastZip fastZip = new FastZip();
                fastZip.Password = "ZIP_PASSWORD";
                // Printファイルのあるディレクトリを対象にする。
                // ※「-\.sprx$」により、sprxで終わらないファイルのみを圧縮対象としている。
                fastZip.CreateZip(createSprFilePath, zipDirectoryPath.FullName, true, @"-\.sprx$");
            }
            catch (Exception e)
            {
                // The library's exception message is returned to the caller, and null means
                // success.
                errorMessage = e.Message;
            }

            return errorMessage;
        }

        /// <summary>
        /// Sprファイルからデータ（Spr）になるファイルとディレクトリを
        /// 一時ディレクトリに展開する。
        /// </summary>
        /// <param name="targetDirectoryPath">[in] 一時ディレクトリのパス</param>
        /// <returns>
        /// 作成した一時ディレクトリのパス
        /// </returns>
        public string ExtractSprData(string targetDirectoryPath)
        {
            // Works on FileName; targetDirectoryPath must already exist, and the archive is
            // unpacked into a new subfolder created inside it.
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }

            string directoryPath = null;

            DirectoryInfo directoryInfo;
            try
            {
                directoryInfo = new DirectoryInfo(targetDirectoryPath);
            }
            catch
            {
                return directoryPath;
            }
            // A target path that cannot be parsed or does not exist yields null before anything is
            // created.
            if (!directoryInfo.Exists)
            {
                return directoryPath;
            }

            DirectoryInfo newDirectoryInfo;
            try
            {
                // The helper's folder is checked for existence before extraction; if creating it
                // throws, null is returned.
                newDirectoryInfo
                    = Dorlania.CYTETEC.Common.IO.Directory.CreateRandomNameDirecory(targetDirectoryPath);
            }
            catch
            {
                return null;
            }
            if (System.IO.Directory.Exists(newDirectoryInfo.FullName))
            {
                try
                {
                    ZipStrings.CodePage = shift_jisEncoding.CodePage;
                    FastZip fastZip = new FastZip();
                    fastZip.Password = "ZIP_PASSWORD";
                    // A null filter extracts every entry; the new folder's full path is returned
                    // only on success.
                    fastZip.ExtractZip(this.FileName, newDirectoryInfo.FullName, null);
                    directoryPath = newDirectoryInfo.FullName;
                }
                catch
                {
                    directoryPath = null;
                }
            }

            return directoryPath;
        }

        /// <summary>
        /// Sprファイルからデータ（Spr）になるファイルを一時ディレクトリに出力する。
        /// </summary>
        /// <param name="extractFileName">[in] 出力するファイル名</param>
        /// <param name="targetDirectoryPath">[in] 一時ディレクトリのパス</param>
        /// <returns>作成した一時ファイルのパス</returns>
        public string GetFile(string extractFileName, string targetDirectoryPath)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }

            string createFilePath = null;

            DirectoryInfo directoryInfo;
            try
            {
                directoryInfo = new DirectoryInfo(targetDirectoryPath);
            }
            catch
            {
                return createFilePath;
            }
            if (!directoryInfo.Exists)
            {
                return createFilePath;
            }

            try
            {
                ZipStrings.CodePage = shift_jisEncoding.CodePage;
                // Opens the archive directly so that a single entry can be located by name and
                // streamed out.
                using (var zip = new ZipFile(FileName))
                {
                    zip.Password = "ZIP_PASSWORD";

                    // A null result means there is no such entry, and the method returns null
                    // without creating anything.
                    ZipEntry zipEntry = getZipEntry(zip, extractFileName);
                    if (zipEntry != null)
                    {
                        // The entry is written at the same relative path under the target folder;
                        // for example, extractFileName Data\a.xml goes to target\Data\a.xml, and
                        // Data is created first if it is missing.
                        string writeFilePath = System.IO.Path.Combine(directoryInfo.FullName, extractFileName);
                        //展開先ファイルのパスからディレクトリだけ取得する
                        string writeDirectoryPath = System.IO.Path.GetDirectoryName(writeFilePath);
                        //【SCL-3201】ディレクトリが存在しない場合は、それを作るところまで行う。
                        if (!System.IO.Directory.Exists(writeDirectoryPath))
                        {
                            System.IO.Directory.CreateDirectory(writeDirectoryPath);
                        }
                        // File.Create replaces any existing file of that name.
                        using (var sourceStream = zip.GetInputStream(zipEntry))
                        using (var fileStream = File.Create(writeFilePath))
                        {
                            sourceStream.CopyTo(fileStream);
                        }
                        // The returned path is set only after the file is confirmed on disk.
                        if (File.Exists(writeFilePath))
                        {
                            createFilePath = writeFilePath;
                        }
                    }
                }
            }
            catch
            {
                createFilePath = null;
            }

            return createFilePath;
        }

        /// <summary>
        /// Sprファイルからデータ（Spr）になるディレクトリを一時ディレクトリに出力する。
        /// </summary>
        /// <param name="extractDirectoryName">[in] 出力するディレクトリ名</param>
        /// <param name="targetDirectoryPath">[in] 一時ディレクトリのパス</param>
        /// <returns>作成した一時ディレクトリのパス</returns>
        public string GetDirectory(string extractDirectoryName, string targetDirectoryPath)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }

            string directoryPath = null;

            DirectoryInfo directoryInfo;
            try
            {
                directoryInfo = new DirectoryInfo(targetDirectoryPath);
            }
            catch
            {
                return directoryPath;
            }
            if (!directoryInfo.Exists)
            {
                return directoryPath;
            }

            try
            {
                ZipStrings.CodePage = shift_jisEncoding.CodePage;
                FastZip fastZip = new FastZip();
                fastZip.Password = "ZIP_PASSWORD";

                // 指定されたディレクトリのみ展開する。
                fastZip.ExtractZip(FileName, directoryInfo.FullName,
                    "^" + Dorlania.CYTETEC.Common.IO.Path.Escape(extractDirectoryName));

                // The filter is '^' plus the text from Path.Escape with no end anchor, so entries
                // whose names start with that text are extracted; success is then judged by
                // whether the folder exists.
                string writeDirectoryPath = System.IO.Path.Combine(directoryInfo.FullName, extractDirectoryName);
                if (System.IO.Directory.Exists(writeDirectoryPath))
                {
                    directoryPath = writeDirectoryPath;
                }
            }
            catch
            {
                directoryPath = null;
            }

            return directoryPath;
        }

        /// <summary>
        /// データ（フォルダー）からSprファイルを作成する。
        /// </summary>
        /// <param name="targetDirectoryPath">[in] データ（フォルダー）のディレクトリパス</param>
        /// <returns>正常に終了した場合は true 、異常が発生した場合は false を返す。</returns>
        public bool SaveSprFile(string targetDirectoryPath, bool requirePassword = true)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            bool bResult = false;

            DirectoryInfo directoryInfo;
            try
            {
                directoryInfo = new DirectoryInfo(targetDirectoryPath);
            }
            catch
            {
                return false;
            }
            // A missing source folder returns false without touching FileName.
            if (directoryInfo.Exists)
            {
                try
                {
                    ZipStrings.CodePage = shift_jisEncoding.CodePage;
                    FastZipEx fastZip = new FastZipEx();
                    // With requirePassword false, the FastZipEx password stays null and the
                    // archive is written without encryption.
                    if (requirePassword)
                    {
                        fastZip.Password = "ZIP_PASSWORD";
                    }
                    // FastZipEx also stores empty folders, and any existing file at FileName is
                    // replaced.
                    fastZip.CreateZip(FileName, directoryInfo.FullName);
                    bResult = true;
                }
                catch
                {
                    bResult = false;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Sprファイルの開いたファイルが「ことこと」で作ったものかを判定する。
        /// </summary>
        /// <returns>「ことこと」で作ったファイルならば true 、そうでない場合（判定処理中の
        /// エラーが発生した場合も含む）は false を返す。</returns>
        public bool CheckNewData()
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            // Starts true, so the archive counts as the new format unless an entry named
            // ObjectData.xml or any entry under Data/ is found.
            bool bResult = true;

            try
            {
                ZipStrings.CodePage = shift_jisEncoding.CodePage;
                using (var zip = new ZipFile(FileName))
                {

                    ZipEntry zipEntry = getZipEntry(zip, @"ObjectData.xml");
                    if (zipEntry != null) //存在する
                    {
                        bResult = false;
                    }

                    // Data/ ends in a slash, so getZipEntry matches any entry under that folder
                    // rather than one exact name.
                    zipEntry = getZipEntry(zip, @"Data/");
                    if (zipEntry != null)//存在する
                    {
                        bResult = false;
                    }
                }
            }
            catch
            {
                // Archives that are missing or cannot be read count as not new.
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Sprファイルの開いたファイルが「ことことPresen」で作ったものかを判定する。
        /// </summary>
        /// <returns>「ことことPresen」で作ったファイルならば true 、そうでない場合（判定処理中の
        /// エラーが発生した場合も含む）は false を返す。</returns>
        public bool CheckPresenData()
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            bool bResult = false;

            try
            {
                ZipStrings.CodePage = shift_jisEncoding.CodePage;
                using (var zip = new ZipFile(FileName))
                {
                    // True as soon as any entry name begins with Document/, compared ignoring
                    // case.
                    ZipEntry zipEntry = getZipEntry(zip, @"Document/");
                    //存在する場合はtrueとする。
                    if (zipEntry != null)
                    {
                        // Returning inside the using block still disposes the ZipFile.
                        return true;
                    }
                }
            }
            catch
            {
                bResult = false;
            }

            return bResult;
        }

        #endregion

        #region 内部メソッド
        /// <summary>
        /// ZIPエントリを取得するヘルパーメソッド。
        /// ※フォルダーの場合は、見つかった最初のエントリを返します。
        /// </summary>
        /// <param name="zip"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private ZipEntry getZipEntry(ZipFile zip, string name)
        {
            // Names ending in a slash are treated as folder prefixes and matched
            // case-insensitively against every entry, returning the first one in archive order;
            // other names go to ZipFile.GetEntry for a single entry.
            string entryName = Dorlania.CYTETEC.Common.IO.Path.ReplaceDirectorySeparator(name);
            if (entryName.EndsWith("/"))
            {
                return zip.Cast<ZipEntry>()
                    .Where(entry => entry.Name.StartsWith(entryName, StringComparison.CurrentCultureIgnoreCase))
                    .FirstOrDefault();
            }
            else
            {
                return zip.GetEntry(entryName);
            }
        }
        #endregion
    }
}
