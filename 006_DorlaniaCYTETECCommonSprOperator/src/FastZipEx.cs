/*
 * Writes a ZIP archive of a folder tree through a ZipOutputStream and adds an explicit entry for
 * every subfolder so that empty folders survive. An optional password is applied to all entries.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Dorlania.CYTETEC.Common.SprOperator
{
    /// <summary>
    /// ICSharpCode.SharpZipLib.Zip.FastZipクラスを装飾
    /// </summary>
    /// <remarks>
    /// FastZipでは作った後の空のフォルダーが圧縮対象にならないので、
    /// それを可能にする。
    /// </remarks>
    internal class FastZipEx
    {
        /// <summary>
        /// パスワードを取得、または設定する。
        /// </summary>
        public string Password { get; set; } = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FastZipEx()
        {
        }

        /// <summary>
        /// データを圧縮する。
        /// </summary>
        /// <param name="zipFileName">[in] 圧縮ファイルパス</param>
        /// <param name="sourceDirectory">[in] データディレクトリパス</param>
        public void CreateZip(string zipFileName, string sourceDirectory)
        {
            // FileMode.Create replaces any existing archive at zipFileName.
            using (var stream = new FileStream(zipFileName, FileMode.Create, FileAccess.Write))
            {
                using (var zipStream = new ZipOutputStream(stream))
                {

                    // パスワードを指定。
                    // 指定しない場合、指定なしのまま。
                    zipStream.Password = Password;

                    // Lists files and folders at every depth; the transform turns each one into an
                    // entry name relative to sourceDirectory.
                    string[] paths = Directory.GetFileSystemEntries(sourceDirectory, "*", SearchOption.AllDirectories);

                    // 各ファイルのパスを相対パスにするのに使用。
                    ICSharpCode.SharpZipLib.Zip.ZipNameTransform transform
                        = new ICSharpCode.SharpZipLib.Zip.ZipNameTransform(sourceDirectory);

                    foreach (string path in paths)
                    {
                        var entry = new ZipEntry(transform.TransformFile(path));

                        // A file entry carries the last access time rather than the modification
                        // time, plus the file attributes and length, and the content is copied
                        // after PutNextEntry opens the entry.
                        if (File.Exists(path))
                        {
                            FileInfo info = new FileInfo(path);
                            entry.DateTime = info.LastAccessTime;
                            entry.ExternalFileAttributes = (int)(info.Attributes);
                            entry.Size = info.Length;

                            zipStream.PutNextEntry(entry);
                            using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                            {
                                fileStream.CopyTo(zipStream);
                            }
                        }
                        else if (Directory.Exists(path))//これ以前に判断しているので、フォルダのみ。
                        {
                            // TransformDirectory produces a folder entry name that replaces the
                            // one made for a file, and no data follows it.
                            entry = new ZipEntry(transform.TransformDirectory(path));
                            DirectoryInfo info = new DirectoryInfo(path);
                            entry.DateTime = info.LastAccessTime;
                            entry.ExternalFileAttributes = (int)(info.Attributes);
                            zipStream.PutNextEntry(entry);
                        }
                    }
                }
            }
        }
    }
}
