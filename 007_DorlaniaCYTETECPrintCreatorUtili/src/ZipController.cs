/*
 * Extracts a zip archive into a folder, with an optional password, and reports success as a
 * boolean instead of throwing.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;

namespace Dorlania.CYTETEC.PrintCreator.Utility.Zip
{
    public class ZipController
    {
        public Boolean UnZip(string src_path, string dst_path, String password)
        {
            try
            {
                // This is a static setting, so Shift_JIS entry-name decoding applies process-wide.
                ZipStrings.CodePage = System.Text.Encoding.GetEncoding("shift_jis").CodePage;
                FastZip zip = new FastZip();
                if (password != null)
                {
                    zip.Password = password;
                }
                zip.ExtractZip(src_path, dst_path, null);
                return true;
            }
            catch
            {
                // Every exception during setup or extraction becomes false, and its details are
                // dropped.
                return false;
            }
        }

        public Boolean UnZip(string src_path, string dst_path)
        {
            return UnZip(src_path, dst_path, null);
        }
    }
}
