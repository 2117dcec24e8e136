/*
 * Validates the two command-line arguments and stores four values in static fields: the chosen
 * TestMaster executable name, its subject number, that subject's default executable path and the
 * path of TestMaster.ini inside the given folder. It then runs SelectOldExeForm. These static
 * fields are shared state. The helpers below read SearchExe and SubjectIndex, so they give
 * meaningful results only after Main has set them. IsValidTestMasterExe builds on
 * IsTestMasterRootFolder, which checks a folder for the executable, InstallIni.xml and at least
 * one subfolder. The exit code is 10 for bad arguments and 0 once the form closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Dorlania.CYTETEC.TestMasterSearcher
{
    static class Program
    {

        /// <summary>
        /// 英語編のインストールiniファイル名
        /// </summary>
        public static readonly string InstallIniXml = "InstallIni.xml";

        /// <summary>
        /// 英語編のTestMaster実行ファイル名
        /// </summary>
        public static readonly string MasterEngExe = "MasterEng.exe";

        /// <summary>
        /// 国語編のTestMaster実行ファイル名
        /// </summary>
        public static readonly string MasterJpnExe = "MasterJpn.exe";

        /// <summary>
        /// 体験版のiniファイル名
        /// </summary>
        public static readonly string TestMasterIni = "TestMaster.ini";

        /// <summary>
        /// 英語編デフォルトインストールフォルダ
        /// </summary>
        public static readonly string EngDefaultExePath = @"C:\SUKENTME";

        /// <summary>
        /// 国語編デフォルトインストールパス
        /// </summary>
        public static readonly string JpnDefaultExePath = @"C:\SUKENJPN";

        /// <summary>
        /// 科目：英語
        /// </summary>
        public static readonly int SubjectEng = 1;

        /// <summary>
        /// 科目：国語
        /// </summary>
        public static readonly int SubjectJpn = 2;


        /// <summary>
        /// 終了コード：成功
        /// </summary>
        public static readonly int CodeSuccess = 0;

        /// <summary>
        /// 終了コード：引数エラー
        /// </summary>
        public static readonly int CodeErrorArgument = 10;

        /// <summary>
        /// 終了コード：キャンセル
        /// </summary>
        public static readonly int CodeCancel = 1;

        /// <summary>
        /// 連携相手の実行ファイル名
        /// </summary>
        public static string SearchExe;

        /// <summary>
        /// 科目
        /// </summary>
        public static int SubjectIndex;

        /// <summary>
        /// 体験版のiniファイルパス
        /// </summary>
        public static string OldIniPath;

        /// <summary>
        /// デフォルトのフォルダ
        /// </summary>
        public static string DefaultExePath;

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // 引数の数が正しくないなら終了
            if (args.Count() != 2)
            {
                // Returns 10 when the argument count is anything but two, before any static state
                // is set or any window is shown.
                return CodeErrorArgument;
            }

            // The first argument must exactly match one of the two executable names (ordinal,
            // case-sensitive string comparison), and the second must be an existing directory;
            // anything else returns 10 below.
            string exeName = args[0];
            string cytetecFolder = args[1];

            // 引数の値が正しくないなら終了
            if ((exeName != MasterEngExe && exeName != MasterJpnExe) || Directory.Exists(cytetecFolder) == false)
            {
                return CodeErrorArgument;
            }

            SearchExe = $"{exeName}";
            // Because the name was validated above, this yields 1 or 2, never 0; for example
            // MasterJpn.exe gives 2 and the default path C:\SUKENJPN\MasterJpn.exe.
            SubjectIndex = GetSubjectIndex(SearchExe);
            DefaultExePath = GetDefaultInstallPath(SubjectIndex);
            // For a folder argument D:\Cytetec this gives D:\Cytetec\TestMaster.ini; the file
            // itself does not have to exist at this point.
            OldIniPath = Path.Combine($"{cytetecFolder}", TestMasterIni);

            // Visual styles and text rendering must be configured before the first window is
            // created, so these calls precede Application.Run.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SelectOldExeForm());
            // Application.Run blocks until the form closes, and 0 is returned unconditionally
            // afterwards.
            return CodeSuccess;
        }

        /// <summary>
        /// 科目を取得します。
        /// </summary>
        /// <param name="exeName">exe名</param>
        /// <returns>科目</returns>
        public static int GetSubjectIndex(string exeName)
        {
            // Starts at 0, so a name matching neither executable yields 0, which equals neither
            // subject constant.
            int ret = 0;
            if (exeName == MasterEngExe)
            {
                ret = SubjectEng;
            }
            else if (exeName == MasterJpnExe)
            {
                ret = SubjectJpn;
            }
            return ret;
        }

        /// <summary>
        /// 科目のデフォルトインストール先を取得します。
        /// </summary>
        /// <param name="subjectIndex">科目</param>
        /// <returns>デフォルトの実行ファイルパス</returns>
        private static string GetDefaultInstallPath(int subjectIndex)
        {
            // An empty string is returned for any subject other than 1 or 2.
            string ret = "";
            if (subjectIndex == SubjectEng)
            {
                ret = Path.Combine(EngDefaultExePath, MasterEngExe);
            }
            else if (subjectIndex == SubjectJpn)
            {
                ret = Path.Combine(JpnDefaultExePath, MasterJpnExe);
            }
            return ret;
        }
        /// <summary>
        /// TestMaster本体のルートディレクトリかどうか
        /// 1.実行ファイルとインストールiniの存在
        /// 2.ルートディレクトリ下にディレクトリが存在するか
        /// </summary>
        /// <param name="Folder">フォルダ</param>
        /// <returns>ルートディレクトリならtrue</returns>
        public static bool IsTestMasterRootFolder(string Folder)
        {
            // Stays false unless both files exist and the folder has at least one direct
            // subdirectory; a folder holding only MasterEng.exe and InstallIni.xml therefore
            // fails.
            bool bRet = false;
            try
            {
                // 実行ファイルの存在確認
                if (File.Exists(Path.Combine(Folder, SearchExe)) && File.Exists(Path.Combine(Folder, InstallIniXml)))
                {
                    // 直下のフォルダのチェック
                    bRet =  (Directory.GetDirectories(Folder).Count() > 0);
                }
            }
            catch (Exception ex)
            {

                // Any exception from the checks, such as an invalid path or an unreadable
                // directory, is swallowed, and the method returns false.
                string message = ex.Message;
            }

            return bRet;
        }
        /// <summary>
        /// 有効なTestMaster本体のフルパスかどうか
        /// </summary>
        /// <param name="ExePath">実行ファイルのフルパス</param>
        /// <returns>有効ならtrue</returns>
        public static bool IsValidTestMasterExe(string ExePath)
        {
            bool bRet = false;
            // A missing file short-circuits to false without running the folder checks.
            if (File.Exists(ExePath) == true)
            {
                try
                {
                    string folder = Path.GetDirectoryName(ExePath);
                    string file = Path.GetFileName(ExePath);
                    // The file name is compared case-insensitively, so C:\SUKENTME\mastereng.exe
                    // passes when SearchExe is MasterEng.exe, provided its folder also passes the
                    // root-folder check.
                    bRet = IsTestMasterRootFolder(folder) && (file.ToLower() == SearchExe.ToLower());
                }
                catch { }

            }

            return bRet;
        }
        /// <summary>
        /// TestMasterの名称を取得します。
        /// </summary>
        /// <returns>名前</returns>
        public static string GetTestMasterName() {
            // Appends a suffix chosen from SubjectIndex; when SubjectIndex is neither 1 nor 2, for
            // example before Main has set it, only the base name is returned.
            var baseName = "数研テストマスター";
            if (SubjectIndex == SubjectEng)
            {
                return baseName + "英語編";
            }
            else if (SubjectIndex == SubjectJpn)
            {
                return baseName + "国語編";
            }
            return baseName;
        }
    }
}
