/*
 * Path helpers for combining paths, resolving shortcuts and rewriting path strings. CombinePath
 * joins the non-empty parts and makes the result absolute. It substitutes a sibling image file
 * through CheckSwfImageFile before the optional existence check. ParseShortcut chains two
 * resolvers: first the Windows Installer lookup in ParseAdvertisableShortcut, then .lnk resolution
 * through the WSH COM object in ParseLnkShortcutFile, with each step working on the previous
 * step's output. Most methods catch exceptions and return null, the input or an empty string
 * instead.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace Dorlania.CYTETEC.Common.IO
{
    /// <summary> パス処理関連を行う </summary>
    public static class Path
    {
        #region パス操作
        /// <summary>
        /// ファイル名、及びフォルダ名文字列を合成して、ファイル名、フォルダ名の文字列にする
        /// 但し、ファイル名の指定が入っている場合は每回、ファイル名までを作成するので注意する事
        /// </summary>
        /// <param name="pathString">ファイル名及びフォルダ名文字列</param>
        /// <returns>成功：文字列合成結果 失敗：null</returns>
        public static string CombinePath(bool existsCheck, params string[] pathString)
        {
            // Starts empty; Combine("", p) yields p, so the first non-empty part becomes the base,
            // and any later rooted part discards everything before it.
            string path = "";
            try
            {
                foreach (string p in pathString)
                {
					// Null or empty parts are skipped, so ("C:\a", null, "b") combines to
					// "C:\a\b".
					if (!string.IsNullOrEmpty(p))
					{
						//文字列を追加する。
						path = System.IO.Path.Combine(path, p);
					}
                }
				if (!string.IsNullOrEmpty(path))
				{
					// ドットを含むパスを正規化（絶対パス化）する
					path = System.IO.Path.GetFullPath(path);

					// swfファイルか
					string swfpath = CheckSwfImageFile(path);
					// A substitute image path is returned even when existsCheck is false, and it
					// bypasses the existence check because CheckSwfImageFile only returns files it
					// found.
					if (swfpath != null)
					{
						return swfpath;
					}
					else if (existsCheck)
					{
						if (System.IO.File.Exists(path) || System.IO.Directory.Exists(path))
						{
							// 存在確認Okの場合
							return path;
						}
						else
						{
							// 存在確認不可の場合
							return null;
						}
					}
					else
					{
						return path;
					}
				}
                // Reached when every part was null or empty.
                return null;
            }
            catch
            {
                // Any exception, such as invalid characters in a part, is reported as null, the
                // same result as a failed existence check.
                return null;
            }
        }

        /// <summary>
        /// パスのチェック
        /// </summary>
        /// <param name="path">チェック対象のパス</param>
        /// <returns></returns>
        public static string CheckSwfImageFile(string path)
        {
            // GetExtension returns "" when there is no extension, so the comparison below fails
            // and null is returned.
            string ext = System.IO.Path.GetExtension(path);
            string stpgpath;

            // 拡張子がswfのみ
            if (ext.ToLower() != ".swf")
            {
                return null;
            }

            string dir = System.IO.Path.GetDirectoryName(path);
            string name = System.IO.Path.GetFileNameWithoutExtension(path);

            // jpg
            stpgpath = dir + "\\" + name + "_swf.jpg";
            if (System.IO.File.Exists(stpgpath) == true)
            {
                return stpgpath;
            }

            // png
            stpgpath = dir + "\\" + name + "_swf.png";
            if (System.IO.File.Exists(stpgpath) == true)
            {
                return stpgpath;
            }

            // stpg
            stpgpath = dir + "\\" + name + "_swf.stpg";
            if (System.IO.File.Exists(stpgpath) == true)
            {
                return stpgpath;
            }

            return null;
        }

        #region インストールショートカット用のパスを通常のパスに変換する
        /// <summary>
        /// インストールショートカット用のパスを通常のパスに変換する
        /// </summary>
        /// <param name="targetFilePath">変換対象のパス</param>
        /// <returns>変換後のフルパス</returns>
        public static string ParseShortcut(string targetFilePath)
        {
            string resultPath = targetFilePath;

            // インストールされたショートカット（メニューから起動されるアイコン）を解決する
            string normalPath = ParseAdvertisableShortcut(resultPath);
            // The installer result is adopted only if that file exists; the .lnk step below then
            // runs on whichever path is current.
            if (!string.IsNullOrEmpty(normalPath) && File.Exists(normalPath))
            {
                resultPath = normalPath;
            }

            // ショートカットファイルを解決する
            string normalPath2 = ParseLnkShortcutFile(resultPath);
            // ParseLnkShortcutFile returns null for anything that is not a .lnk, so ordinary paths
            // pass through unchanged.
            if (!string.IsNullOrEmpty(normalPath2))
            {
                resultPath = normalPath2;
            }

            return resultPath;
        }
        #endregion

        #region 広告できるショートカットを解決する
        /// <summary>
        /// CharSet.Auto binds to the Unicode entry points on Windows; each StringBuilder capacity
        /// acts as the native output buffer size.
        /// </summary>
        [DllImport("msi.dll", CharSet = CharSet.Auto)]
        private static extern int MsiGetShortcutTarget(string targetFile, StringBuilder productCode, StringBuilder featureID, StringBuilder componentCode);

        [DllImport("msi.dll", CharSet = CharSet.Auto)]
        static extern InstallState MsiGetComponentPath(string productCode, string componentCode, StringBuilder componentPath, ref int componentPathBufferSize);

        private enum InstallState
        {
            NotUsed = -7, // component disabled
            BadConfig = -6, // configuration data corrupt
            Incomplete = -5, // installation suspended or in progress
            SourceAbsent = -4, // run from source, source is unavailable
            MoreData = -3, // return buffer overflow
            InvalidArg = -2, // invalid function argument
            Unknown = -1, // unrecognized product or feature
            Broken = 0, // broken
            Advertised = 1, // advertised feature
            Removed = 1, // component being removed (action state, not settable)
            Absent = 2, // uninstalled (or action state absent but clients remain)
            Local = 3, // installed on local drive
            Source = 4, // run from source, CD or net
            Default = 5, // use default, local or source
        }


        /// <summary>
        /// 広告できるショートカットのアイコンのリンク先を解決する
        /// </summary>
        /// <param name="targetFilePath">解決する対象のパス</param>
        /// <returns></returns>
        public static string ParseAdvertisableShortcut(string targetFilePath)
        {
            // A braced GUID string is 38 characters; one extra slot is reserved for the
            // terminating null.
            int productCodeSize = 38;
            int guidSize = 38;
            int componentPathSize = 1024;
            try
            {
                // GUIDの格納領域を確保する
                StringBuilder productCode = new StringBuilder(guidSize + 1);
                StringBuilder featureCode = new StringBuilder(productCodeSize + 1);
                StringBuilder componentCode = new StringBuilder(guidSize + 1);

                // ショートカットから、GUIDを取得する
                var state = MsiGetShortcutTarget(targetFilePath, productCode, featureCode, componentCode);
                // A nonzero result means the file is not an installer shortcut or could not be
                // read, and the method falls through to return null.
                if (state == 0)
                {
                    // パスの格納領域を確保する
                    StringBuilder componentPath = new StringBuilder(componentPathSize);
                    // GUIDからパスを取得する
                    state = (int)MsiGetComponentPath(productCode.ToString(), componentCode.ToString(), componentPath, ref componentPathSize);
                    // Only a component installed on the local drive yields a path; advertised,
                    // absent, run-from-source and error states all return null.
                    if (state == (int)InstallState.Local)
                    {
                        return componentPath.ToString();
                    }
                }
            }
            catch
            {
                return null;
            }
            return null;
        }
        #endregion

        #region ショートカットファイルを解決する
        /// <summary>
        /// ショートカットファイルを解決する
        /// </summary>
        /// <param name="targetFilePath">解決する対象のパス</param>
        /// <returns></returns>
        public static string ParseLnkShortcutFile(string targetFilePath)
        {
            if (string.IsNullOrEmpty(targetFilePath))
                return null;

            // String.Compare here is case-sensitive, so a path ending in ".LNK" returns null.
            if (String.Compare(System.IO.Path.GetExtension(targetFilePath), ".lnk") != 0)
                return null;

            try
			{
				// CreateShortcut with an existing .lnk path loads that shortcut; nothing is
				// written back because Save is never called.
				IWshRuntimeLibrary.IWshShell_Class shell = new IWshRuntimeLibrary.IWshShell_Class();
				var shortcut = shell.CreateShortcut(targetFilePath) as IWshRuntimeLibrary.IWshShortcut_Class;
				if (shortcut != null)
				{
					return shortcut.TargetPath;
				}

	            return null;
            }
            catch
            {
                return null;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// フルパスからファイル名を取得する
        /// </summary>
        /// <param name="path">パス</param>
        /// <returns>ファイル名</returns>
        public static string GetFileNameFromPath(string path)
        {
            try
            {
                // IsPathRooted serves only as a validity probe: if it throws, the raw input is
                // returned instead of a file name.
                bool isrooted = System.IO.Path.IsPathRooted(path);
            }
            catch
            {
                return path;
            }
            // "C:\a\b.txt" gives "b.txt"; a path ending in a separator gives "".
            return System.IO.Path.GetFileName(path);
            
        }

        /// <summary>
        /// パスから拡張子を取得する
        /// </summary>
        /// <param name="path">パス</param>
        /// <returns>拡張子</returns>
        public static string GetFileExtension(string path)
        {
            try
            {
                bool isrooted = System.IO.Path.IsPathRooted(path);
                // Returns the lower-cased extension with its dot: "A.TXT" gives ".txt"; no
                // extension gives "".
                string ext = System.IO.Path.GetExtension(path).ToLower();
                return ext;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// ディレクトリ区切り文字のバックスラッシュはエラーが出るので置き換えて利用する
        /// </summary>
        /// <param name="path">置換対象パス文字列　フルパスやファイル名等も可</param>
        /// <returns>置換済みパス文字列</returns>
        public static string ReplaceDirectorySeparator(string path)
        {
            if (string.IsNullOrEmpty(path)) { return path; }
            // "a\b\c.txt" becomes "a/b/c.txt".
            return path.Replace("\\", "/");
        }
        /// <summary>
        /// パスをエスケープ
        /// </summary>
        /// <param name="path">エスケープ対象パス文字列　フルパスやファイル名等も可</param>
        /// <returns>エスケープ後パス文字列</returns>
        public static string Escape(string path)
        {
            if (string.IsNullOrEmpty(path)) { return path; }
            // Separators are replaced first so that Regex.Escape does not double the backslashes;
            // "C:\x.y" becomes "C:/x\.y".
            return Regex.Escape(ReplaceDirectorySeparator(path));
        }
    }
}
