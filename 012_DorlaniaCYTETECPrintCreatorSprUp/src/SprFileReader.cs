/*
 * Reads the savemode attribute from the root of the ObjectData.xml entry inside an spr file, which
 * it opens as a zip archive. Entries are scanned in order, and the first one whose name matches
 * (ignoring case) is parsed. A missing file, entry, root or attribute, or any read or parse error,
 * gives null.
 */
using System;
using System.IO;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    /// <summary>
    /// spr ファイルを読み込む
    /// </summary>
    class SprFileReader
    {
        /// <summary>
        /// 保存モードを取得
        /// </summary>
        /// <param name="filePath">spr ファイルのフルパス</param>
        public string GetPresenSaveMode(string filePath)
        {
            if (!File.Exists(filePath)) return null;
            try
            {
                using (var fs = File.OpenRead(filePath))
                using (var zis = new ZipInputStream(fs))
                {
                    ZipEntry ze;
                    // GetNextEntry moves the zip stream to that entry's data, so the reader below
                    // sees only the contents of ObjectData.xml.
                    while ((ze = zis.GetNextEntry()) != null)
                    {
                        if (string.Equals(ze.Name, "ObjectData.xml", StringComparison.CurrentCultureIgnoreCase))
                        {
                            using (var sr = new StreamReader(zis))
                            {
                                var xdoc = XDocument.Load(sr);
                                if (xdoc == null || xdoc.Root == null) return null;
                                return (string)xdoc.Root.Attribute("savemode");
                            }
                        }
                    }
                }
            }
            catch { }
            return null;
        }
    }
}
