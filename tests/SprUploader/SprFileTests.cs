/*
 * Builds an unencrypted .spr whose ObjectData.xml has save mode QA. Its Document folder lists page
 * images in Document.txt and problem images in QA.txt. The tests check that SprFileReader reads
 * the save mode, and that SprImageRemover strips images from the archive in place. A layout upload
 * keeps the page images and returns how many there are. A one-by-one upload keeps the problem
 * images and the lists but drops the pages. A file that is not a zip is left untouched.
 */
using System.IO;
using System.Linq;
using Dorlania.CYTETEC.Common.SprOperator;
using Dorlania.CYTETEC.PrintCreator.SprUploader;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Cytetec.Tests.SprUploader
{
    /// <summary>
    /// SprFileReader and SprImageRemover on an .spr made with 006 SprFile, unencrypted as the file
    /// handed over for sending is.
    /// </summary>
    public class SprFileTests
    {
        private static string makeSpr()
        {
            string root = TestFolder.Create("data/Document");
            string doc = Path.Combine(root, "data", "Document");
            File.WriteAllText(Path.Combine(root, "data", "ObjectData.xml"), "<presen savemode=\"QA\"/>");
            // none.png is listed but never written, so only two page images exist.
            File.WriteAllLines(Path.Combine(doc, "Document.txt"), new[] { "page1.png", "page2.png", "none.png" });
            File.WriteAllLines(Path.Combine(doc, "QA.txt"), new[] { "qa1.png" });
            foreach (string name in new[] { "page1.png", "page2.png", "qa1.png" })
                File.WriteAllText(Path.Combine(doc, name), name);
            string spr = Path.Combine(root, "送信履歴 - テスト.spr");
            // The file name includes spaces and Japanese, as a send-history archive's name would.
            Assert.True(new SprFile(spr).SaveSprFile(Path.Combine(root, "data"), false));
            return spr;
        }

        /// <summary>
        /// Only file entries are listed, because the archive may also hold directory entries.
        /// </summary>
        private static string[] entries(string spr)
        {
            using (var zip = new ZipFile(spr))
                return zip.Cast<ZipEntry>().Where(e => e.IsFile).Select(e => e.Name).ToArray();
        }

        [Fact]
        public void GetPresenSaveMode_ReadsObjectDataSaveMode()
        {
            string spr = makeSpr();
            var reader = new SprFileReader();

            Assert.Equal("QA", reader.GetPresenSaveMode(spr));
            // A path with no file gives null.
            Assert.Null(reader.GetPresenSaveMode(spr + ".none"));
        }

        [Fact]
        public void RemoveImages_LayoutUploadCountsPagesAndDropsProblemImages()
        {
            string spr = makeSpr();

            // The result 2 counts page1 and page2. The listed but missing none.png is not counted.
            Assert.Equal(2, new SprImageRemover().RemoveImages(spr, false));

            var names = entries(spr);
            Assert.Contains("Document/page1.png", names);
            Assert.Contains("Document/page2.png", names);
            Assert.DoesNotContain("Document/qa1.png", names);
            // No copy of the archive, under its own name, is left in the temp SprHistory folder.
            Assert.False(File.Exists(Path.Combine(GlobalMethod.CYTETECTempPath, "SprHistory", Path.GetFileName(spr))));
        }

        [Fact]
        public void RemoveImages_OneByOneUploadDropsPageImages()
        {
            string spr = makeSpr();

            // One-by-one mode returns 0 even though page images were removed.
            Assert.Equal(0, new SprImageRemover().RemoveImages(spr, true));

            var names = entries(spr);
            Assert.DoesNotContain("Document/page1.png", names);
            Assert.DoesNotContain("Document/page2.png", names);
            Assert.Contains("Document/qa1.png", names);
            // The list files stay, so only images are dropped.
            Assert.Contains("Document/Document.txt", names);
        }

        [Fact]
        public void RemoveImages_LeavesAFileThatIsNoZipAsItWas()
        {
            string spr = Path.Combine(TestFolder.Create(), "broken.spr");
            File.WriteAllText(spr, "not a zip");

            // A file that is not a zip gives 0, and its bytes are unchanged.
            Assert.Equal(0, new SprImageRemover().RemoveImages(spr, true));
            Assert.Equal("not a zip", File.ReadAllText(spr));
        }
    }
}
