/*
 * Lists the editing documents that sit next to a content file and share its base name, trying
 * three extensions in a fixed order. Each existing file is wrapped in an entry whose ToString
 * returns its file name, so the entry can be shown directly in a list.
 */
using System.Collections.Generic;
using System.IO;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// コンテンツの編集用ファイル（同じ名前のWord・一太郎ファイル）の情報です。
    /// </summary>
    public class EditFileInformation
    {
        public EditFileInformation(string filePath)
        {
            this.FilePath = filePath;
        }

        /// <summary>
        /// 編集用ファイルのパス
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// 編集用ファイル名（一覧の表示名）
        /// </summary>
        public string FileName
        {
            // Derived from FilePath on every read.
            get { return System.IO.Path.GetFileName(this.FilePath); }
        }

        public override string ToString()
        {
            return this.FileName;
        }

        /// <summary>
        /// コンテンツと同じフォルダにある、同じ名前の編集用ファイルの一覧を作成します。
        /// </summary>
        /// <param name="contentPath">コンテンツのパス</param>
        /// <returns>編集用ファイルの一覧（ない場合は空の一覧）</returns>
        public static List<EditFileInformation> CreateList(string contentPath)
        {
            var list = new List<EditFileInformation>();
            if (string.IsNullOrEmpty(contentPath))
            {
                return list;
            }
            // For contentPath C:\c\lesson1.html this gives C:\c and lesson1. A bare file name
            // gives an empty directory, so the checks resolve against the current directory.
            string directory = System.IO.Path.GetDirectoryName(contentPath);
            string name = System.IO.Path.GetFileNameWithoutExtension(contentPath);
            // The extensions are tried in this order and results keep it. Each file found adds one
            // entry, and missing ones are skipped.
            foreach (string extension in new[] { ConstMembers.ExeName.WordFile, ConstMembers.ExtDocxFile, ConstMembers.ExeName.TaroFile })
            {
                string filePath = System.IO.Path.Combine(directory, name + extension);
                if (System.IO.File.Exists(filePath))
                {
                    list.Add(new EditFileInformation(filePath));
                }
            }
            return list;
        }
    }
}
