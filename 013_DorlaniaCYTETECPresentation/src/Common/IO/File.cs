/*
 * Wraps System.IO.File with two helpers that return a bool instead of throwing for expected
 * failures: FileCompare tells whether two paths hold identical bytes, and Copy copies a file after
 * clearing a read-only destination and creating its folder, then sets the copy's attributes.
 */
using System.IO;

namespace Dorlania.CYTETEC.Presentation.Common.IO
{
    /// <summary>
    /// System.IO.Fileのヘルパークラス
    /// </summary>
    public static class File
    {
        /// <summary>
        /// 2つのファイルの比較を行う
        /// </summary>
        /// <param name="targetFile1">ファイル名A</param>
        /// <param name="targetFile2">ファイル名B</param>
        /// <returns>ファイルが一致すればTrueを返す</returns>
        public static bool FileCompare(string targetFile1, string targetFile2)
        {
            // Null or empty paths, and missing files in the next check, compare as unequal rather
            // than throwing.
            if (string.IsNullOrEmpty(targetFile1) || string.IsNullOrEmpty(targetFile2))
            {
                return false;
            }

            // ファイルが存在しているか確認
            if (System.IO.File.Exists(targetFile1) == false || System.IO.File.Exists(targetFile2) == false)
            {
                return false;
            }

            // ファイル名が同じならTrueを返す
            if (targetFile1 == targetFile2)
            {
                return true;
            }

            // ファイルの先頭から１バイトずつ比較
            using (var fs1 = new FileStream(targetFile1, FileMode.Open, FileAccess.Read))
            {
                using (var fs2 = new FileStream(targetFile2, FileMode.Open, FileAccess.Read))
                {
                    //the length of the files must be the same
                    if (fs1.Length != fs2.Length)
                    {
                        return false;
                    }

                    // The lengths are equal here, so both streams reach their end together and
                    // ReadByte returns -1 on both. The loop stops at the first differing byte or
                    // at that shared end. For bytes 01 02 against 01 03 it stops on 02 vs 03 and
                    // returns false; identical files end on -1 vs -1 and return true.
                    int stream1;
                    int stream2;
                    do
                    {
                        stream1 = fs1.ReadByte();
                        stream2 = fs2.ReadByte();
                    }
                    while (stream1 == stream2 && stream1 != -1);

                    return (stream1 - stream2) == 0;
                }
            }
        }

        /// <summary>
        /// ファイルを別の場所にコピーします。コピー先のフォルダが無い場合は作成します。
        /// コピー先のファイルが読み込み専用属性を持つ場合、読み込み専用属性を考慮して上書きを行います。
        /// </summary>
        /// <param name="sourceFileName">コピー元のファイル</param>
        /// <param name="destFileName">コピー先のファイル</param>
        /// <param name="overwrite">コピー先のファイルを上書きする場合は true を指定します。</param>
        /// <param name="fileAttribute">コピー後のファイル属性の指定</param>
        /// <returns>成功した場合はTrue、失敗した場合はFalse</returns>
        public static bool Copy(string sourceFileName, string destFileName, bool overwrite = false, FileAttributes fileAttribute = FileAttributes.Normal)
        {
            try
            {
                // Any exception is caught below and turns into false. This includes a missing
                // source, or an existing destination when overwrite is false.
                var fileSt = new FileInfo(destFileName);

                // コピー先に読み取り専用ファイルがあった場合は読み取り専用属性を外す
                if (fileSt.Exists == true && (fileSt.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // Setting Normal replaces every attribute, not just ReadOnly, so File.Copy can
                    // then overwrite the file.
                    fileSt.Attributes = FileAttributes.Normal;
                }

                if (fileSt.Directory.Exists == false)
                {
                    fileSt.Directory.Create();
                }

                System.IO.File.Copy(sourceFileName, destFileName, overwrite);
                // A fresh FileInfo is used because the first one holds state read before the copy.
                fileSt = new FileInfo(destFileName);

                if (fileSt.Exists == true)
                {
                    fileSt.Attributes = fileAttribute;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
