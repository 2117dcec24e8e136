/*
 * Packs and unpacks a ZIP archive with SharpZipLib, with the archive path held in FileName.
 * CreateTmxFile builds the archive from the folder holding the chosen print file through ZipFile
 * updates and leaves out .tmesec and .tmcsec files. SaveTmxFile writes a folder through FastZipEx
 * without a password. ExtractTmxData, GetFile and GetDirectory copy all of the archive, one file
 * or one folder into an existing folder and return the resulting path or null. CheckNewData and
 * CheckPresenData classify an archive by the entries it holds, and failures are reported as a
 * message, null or false rather than thrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

namespace Dorlania.CYTETEC.Common.SprOperator
{
    /// <summary>
    /// Tmxファイルのオペレータクラス
    /// </summary>
    public class TmxFile
    {
        #region 公開プロパティ

        /// <summary>
        /// Fileのファイルパスを取得、または設定する。
        /// </summary>
        private string fileName = null;
        /// <summary>
        /// An empty string is stored as null, so later IsNullOrEmpty checks on fileName see only
        /// null or a real path.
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
        public TmxFile()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="tmxFilePath">[in] *.tmxファイルパス</param>
        public TmxFile(string tmxFilePath)
        {
            // Goes through the setter, so an empty path leaves FileName null.
            this.FileName = tmxFilePath;
        }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// Tmxファイルを作成する。
        /// </summary>
        /// <param name="saveTmFilePath">[in] プリントファイルが配置されたフルパス</param>
        /// <param name="createTmxFilePath">[in] 出力先のTmxファイルのパス</param>
        /// <param name="DefaultDocumentFileName">[in] プロジェクト作成情報で設定された、最初に
        /// 使用されるプリントファイル名称</param>
        /// <returns>正常に終了した場合は null 、異常が発生した場合はエラーメッセージを返す。</returns>
        public string CreateTmxFile(string saveTmFilePath,
            string createTmxFilePath, string DefaultDocumentFileName)
        {
            // Only null is rejected; an empty output path reaches ZipFile.Create, and its
            // exception message is returned.
            if (createTmxFilePath == null)
            {
                return "保存するTmxのファイル名が指定されていません。";
            }
            if (string.IsNullOrEmpty(saveTmFilePath))
            {
                return "プリントファイルが指定されていません。";
            }
            if (string.IsNullOrEmpty(DefaultDocumentFileName))
            {
                return "デフォルトのプリントファイルが指定されていません。";
            }
            // Names are upper-cased before comparing, so doc.tm matches a default of DOC.TM; the
            // folder part of saveTmFilePath is ignored.
            if (Path.GetFileName(saveTmFilePath).ToUpper() != DefaultDocumentFileName.ToUpper())
            {
                return "指定したファイル名が「" + DefaultDocumentFileName + "」ではありません";
            }

            FileInfo tmFileInfo;
            try
            {
                tmFileInfo = new FileInfo(saveTmFilePath);
            }
            catch
            {
                return "保存するプリントファイル情報の取得に失敗しました。";
            }
            if (!tmFileInfo.Exists)
            {
                return "保存するプリントファイルが存在しませんでした。";
            }

            DirectoryInfo zipDirectoryPath;
            try
            {
                // The whole folder containing the print file is what gets archived.
                zipDirectoryPath = tmFileInfo.Directory;
            }
            catch
            {
                return "一時ディレクトリ情報の取得に失敗しました。";
            }

            string errorMessage = null;
            try
            {
                // ZipStrings.CodePage is static in SharpZipLib, so it is set to Shift_JIS before
                // each archive operation to keep name encoding consistent.
                ZipStrings.CodePage = shift_jisEncoding.CodePage;
                // ZipFile.Create starts a new archive; entries added between BeginUpdate and
                // CommitUpdate are written when the update is committed, with the password
                // applied.
                using (ZipFile zip = ZipFile.Create(createTmxFilePath))
                {
                    zip.Password = "ZIP_PASSWORD";
                    zip.BeginUpdate();
                    // Only files are listed, at every depth, so empty folders are not stored.
                    foreach (string filePath in System.IO.Directory.GetFiles(zipDirectoryPath.FullName, "*", SearchOption.AllDirectories))
                    {
                        string fileExtension = Path.GetExtension(filePath);
                        // Extensions are compared ignoring case, so A.TMESEC is skipped as well.
                        if (string.Equals(fileExtension, ".tmesec", StringComparison.CurrentCultureIgnoreCase) ||
                            string.Equals(fileExtension, ".tmcsec", StringComparison.CurrentCultureIgnoreCase))
                        {
                            continue;
                        }
                        // The entry name is the path relative to the folder; for example,
                        // C:\w\sub\a.tm under C:\w gives sub\a.tm after the leading separator is
                        // trimmed.
                        string entryName = filePath.Substring(zipDirectoryPath.FullName.Length)
                            .TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                        zip.Add(filePath, entryName);
                    }
                    zip.CommitUpdate();
                }
            }
            catch (Exception e)
            {
                // Any failure, including one during CommitUpdate, is returned as the exception
                // message; null means success.
                errorMessage = e.Message;
            }

            return errorMessage;
        }

        /// <summary>
        /// Tmxファイルからデータ（Tmx）になるファイルとフォルダを
        /// 一時ディレクトリに展開する。
        /// </summary>
        /// <param name="targetDirectoryPath">[in] 一時ディレクトリのパス</param>
        /// <returns>
        /// 作成した一時ディレクトリのパス
        /// </returns>
        public string ExtractTmxData(string targetDirectoryPath)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }

            string directoryPath = null;

            DirectoryInfo directoryInfo;
            try
            {
                // A target path that cannot be parsed or does not exist yields null before any
                // folder is created.
                directoryInfo = new DirectoryInfo(targetDirectoryPath);
            }
            catch
            {
                return directoryPath;
            }
            // The target must already exist, and the archive goes into a newly created subfolder
            // inside it.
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
                    // A null filter extracts every entry; the new folder's path is returned only
                    // when extraction finishes.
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
        /// Tmxファイルからデータ（Tmx）になるファイルを一時ディレクトリに出力する。
        /// <param name="extractFileName">[in] 出力するファイル名</param>
        /// <param name="targetDirectoryPath">[in] 一時ディレクトリのパス</param>
        /// <returns>作成した一時ファイルのパス</returns>
        /// </summary>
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
            // As in the other extract methods, a target path that cannot be used returns null.
            if (!directoryInfo.Exists)
            {
                return createFilePath;
            }

            try
            {
                ZipStrings.CodePage = shift_jisEncoding.CodePage;
                // The filter is anchored at both ends, so only an entry whose whole name matches
                // the text from Path.Escape is extracted.
                FastZip zip = new FastZip();
                zip.ExtractZip(FileName, directoryInfo.FullName,
                    "^" + Dorlania.CYTETEC.Common.IO.Path.Escape(extractFileName) + "$");
                // Success is judged by the file existing at the same relative path under the
                // target folder afterwards.
                string writeFilePath = System.IO.Path.Combine(directoryInfo.FullName, extractFileName);
                if (File.Exists(writeFilePath))
                {
                    createFilePath = writeFilePath;
                }
            }
            catch
            {
                createFilePath = null;
            }

            return createFilePath;
        }

        /// <summary>
        /// Tmxファイルからデータ（Tmx）になるフォルダを一時ディレクトリに出力する。
        /// </summary>
        /// <param name="extractDirectoryName">[in] 出力するフォルダ名</param>
        /// <param name="targetDirectoryPath">[in] 一時ディレクトリのパス</param>
        /// <returns>作成した一時フォルダのパス</returns>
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
                // Unlike GetFile, this filter has no end anchor, so every entry whose name starts
                // with the folder name's text is extracted.
                FastZip fastZip = new FastZip();
                //指定されたフォルダのみ展開する。
                fastZip.ExtractZip(FileName, directoryInfo.FullName, "^" + Dorlania.CYTETEC.Common.IO.Path.Escape(extractDirectoryName));
                // The folder is returned only if it exists under the target after extraction.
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
        /// データ（フォルダー）からTmxファイルを作成する。
        /// </summary>
        /// <param name="targetDirectoryPath">[in] データ（フォルダー）のディレクトリパス</param>
        /// <returns>正常に終了した場合は true 、異常が発生した場合は false を返す。</returns>
        public bool SaveTmxFile(string targetDirectoryPath)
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
                    // No password is set, so FastZipEx writes entries without encryption; it also
                    // stores empty folders and replaces any existing file at FileName.
                    FastZipEx fastZip = new FastZipEx();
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
        /// Tmxファイルの開いたファイルが「ことこと」で作ったものかを判定する。
        /// </summary>
        /// <returns>「ことこと」で作ったファイルならば true 、そうでない場合（判定処理中の
        /// エラーが発生した場合も含む）は false を返す。</returns>
        public bool CheckNewData()
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            // Starts true and turns false only when an ObjectData.xml entry exists or the archive
            // cannot be read; unlike SprFile, no Data/ check is made.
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
                }
            }
            catch
            {
                // Read errors count as not new.
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Tmxファイルの開いたファイルが「ことことPresen」で作ったものかを判定する。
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
                    // Document/ ends in a slash, so any entry under that folder, matched ignoring
                    // case, makes the result true.
                    ZipEntry zipEntry = getZipEntry(zip, @"Document/");
                    //存在する場合はtrueとする。
                    if (zipEntry != null)
                    {
                        bResult = true;
                    }
                }
            }
            catch
            {
                // An archive that cannot be read yields false.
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
            // Names ending in a slash are matched as case-insensitive prefixes against entries in
            // archive order, returning the first; other names are looked up exactly through
            // ZipFile.GetEntry.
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
