/*
 * Wraps the Win32 private-profile (INI) functions from kernel32. It uses them to read and write
 * the Path key in the INFORMATION section of the trial-version ini file, and it also deletes that
 * file. Each helper passes its path argument straight to the Win32 call as the file name. The
 * subject-section constants and GetSection map Program's subject numbers 1 and 2 to section names.
 */
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace Dorlania.CYTETEC.TestMasterSearcher
{
    class IniFile
    {
        public static readonly int DefaultIntNumber = 65535;
        public static readonly string Section_TestMasterEng = "TESTMASTERENG";
        public static readonly string Section_TestmasterJpn = "TESTMASTERJPN";
        public static readonly string Section_Information = "INFORMATION";
        public static readonly string Name_InstallFolder = "InstallFolder";
        public static readonly string Name_Path = "Path";

        /// <summary>
        /// With no CharSet given, strings marshal as ANSI by default; the API writes at most nSize
        /// characters into the StringBuilder and truncates longer values.
        /// </summary>
        [DllImport("KERNEL32.DLL")]
        public static extern uint GetPrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            StringBuilder lpReturnedString,
            uint nSize,
            string lpFileName
            );

        /// <summary>
        /// Binds explicitly to the ANSI entry point and returns raw bytes in the caller's array,
        /// leaving decoding to the caller.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringA")]
        public static extern uint GetPrivateProfileStringByByteArray(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            byte[] lpReturnedString,
            uint nSize,
            string lpFileName
            );
        /// <summary>
        /// Returns the key's integer value, or nDefault when the key is absent.
        /// </summary>
        [DllImport("KERNEL32.DLL")]
        public static extern uint GetPrivateProfileInt(
            string lpAppName,
            string lpKeyName,
            int nDefault,
            string lpFileName
            );

        /// <summary>
        /// Returns nonzero on success and zero on failure; WriteInfoForOldInstallIni passes this
        /// result back unchanged.
        /// </summary>
        [DllImport("KERNEL32.DLL")]
        public static extern uint WritePrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpString,
            string lpFileName
            );

        public static uint WriteInfoForOldInstallIni(string InstallFolderName, int SubjectIndex, string IniOutFolder)
        {
            // Writes Path=<InstallFolderName> under [INFORMATION] in the file named by
            // IniOutFolder; the subject argument does not change the section.
            string Section = Section_Information;
            string KeyName = Name_Path;
            string Value = $"{InstallFolderName}";
            string FileName = $"{IniOutFolder}";
            return WritePrivateProfileString(Section, KeyName, Value, FileName);
        }

        /// <summary>
        /// 体験版TestMaster.iniからインストール先取得
        /// </summary>
        /// <param name="IniFolder">iniフォルダ</param>
        /// <param name="SubjectIndex">教科</param>
        /// <returns>インストール先</returns>
        public static string GetPathForOldInstallIni(string IniFolder, int SubjectIndex)
        {
            string Section = Section_Information;
            string KeyName = Name_Path;
            string FileName = $"{IniFolder}";

            // A 1024-character buffer caps the value, so longer paths come back truncated, and a
            // missing file, section or key yields the empty default.
            StringBuilder sb = new StringBuilder(1024);
            GetPrivateProfileString(Section, KeyName, "", sb, (uint)sb.Capacity, FileName);
            return sb.ToString();
        }

        /// <summary>
        /// 教科別セクションを取得します。
        /// </summary>
        /// <param name="SubjectIndex">教科</param>
        /// <returns>セクション</returns>
        private static string GetSection(int SubjectIndex)
        {
            // Subjects other than 1 and 2 map to an empty section name.
            string ret = "";

            if (SubjectIndex == Program.SubjectEng)
            {
                ret = Section_TestMasterEng;
            }
            else if (SubjectIndex == Program.SubjectJpn)
            {
                ret = Section_TestmasterJpn;
            }
            return ret;
        }
        /// <summary>
        /// 体験版のiniファイルを削除します。
        /// </summary>
        /// <param name="IniPath">iniファイルパス</param>
        /// <returns>エラーメッセージ（成功時は空文字）</returns>
        public static string DeleteOldInstallIni(string IniPath)
        {
            // Starts as the failure message and is cleared only when the file is confirmed absent
            // after deletion, so an exception from File.Delete, such as a locked file or denied
            // access, keeps the message.
            string ErrMsg = $"連携解除に失敗しました。";
            try
            {
                string FileName = $"{IniPath}";
                // File.Delete does not throw when the file is already missing, so a path with no
                // file counts as success.
                File.Delete(FileName);
                if (File.Exists(FileName) == false)
                {
                    ErrMsg = "";
                }
            }
            catch { }

            return ErrMsg;
        }
    }

}
