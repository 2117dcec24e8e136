using System.IO;

namespace Dorlania.CYTETEC.Common.SprOperator
{
    public class FileHandling
    {
        /// <summary>
        /// フォルダーのコピー
        /// </summary>
        /// <param name="SrcFolder">コピー元ディレクトリパス</param>
        /// <param name="DstFolder">コピー先ディレクトリパス</param>
        /// <param name="bCopySubFolders">[in] true:サブディレクトリもコピー対象。false:指定されたディレクトリのみ</param>
        public static void FolderCopy(string SrcFolder, string DstFolder, bool bCopySubFolders)
        {
            // A missing source copies nothing; any other failure is passed on to the caller, which
            // can leave a partly copied tree behind.
            try
            {
                DirectoryInfo srcDirectoryInfo = new DirectoryInfo(SrcFolder);

                // コピー元が存在しない場合はコピー不可につき何もしない
                if (!srcDirectoryInfo.Exists)
                {
                    return;
                }

                DirectoryInfo[] subFolders = srcDirectoryInfo.GetDirectories();

                // コピー先のディレクトリがなければ作成する
                if (!Directory.Exists(DstFolder))
                {
                    Directory.CreateDirectory(DstFolder);
                }

                //---同フォルダ内のファイルのコピー（上書きで）
                foreach (FileInfo info in srcDirectoryInfo.GetFiles())
                {
                    string fileDst = Path.Combine(DstFolder, info.Name);
                    // Existing files in the destination are overwritten.
                    info.CopyTo(fileDst, true);
                }

                if (bCopySubFolders)
                {
                    //サブフォルダ毎に再帰をかける。
                    foreach (var subFolder in subFolders)
                    {
                        string subFolderDst = Path.Combine(DstFolder, subFolder.Name);
                        // Each level passes bCopySubFolders on, so the whole tree is copied.
                        FolderCopy(subFolder.FullName, subFolderDst, bCopySubFolders);
                    }
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
