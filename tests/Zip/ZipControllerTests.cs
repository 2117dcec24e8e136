/*
 * Tests that ZipController.UnZip extracts archives built with SharpZipLib's FastZip, with and
 * without a password, keeping the nested folder and the non-ASCII file name, and that it returns
 * false for a file that is not a zip.
 */
using System.IO;
using Dorlania.CYTETEC.PrintCreator.Utility.Zip;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Cytetec.Tests.Zip
{
    public class ZipControllerTests
    {
        /// <summary>
        /// Builds a source folder holding sub/問題.txt with content "q1", then zips it; a null
        /// password yields an unencrypted archive.
        /// </summary>
        private static string MakeZip(string root, string name, string password)
        {
            string src = Path.Combine(root, name + "-src");
            Directory.CreateDirectory(Path.Combine(src, "sub"));
            File.WriteAllText(Path.Combine(src, "sub", "問題.txt"), "q1");
            string zip = Path.Combine(root, name + ".zip");
            // The true argument recurses into subfolders, so the sub folder is stored.
            new FastZip { Password = password }.CreateZip(zip, src, true, null);
            return zip;
        }

        [Fact]
        public void UnZip_ExtractsPlainAndPasswordZips()
        {
            string root = TestFolder.Create();
            var controller = new ZipController();

            Assert.True(controller.UnZip(MakeZip(root, "plain", null), Path.Combine(root, "out1")));
            Assert.True(controller.UnZip(MakeZip(root, "locked", "pw"), Path.Combine(root, "out2"), "pw"));

            // Reading from the sub path checks that folder structure and the file name survive
            // extraction.
            Assert.Equal("q1", File.ReadAllText(Path.Combine(root, "out1", "sub", "問題.txt")));
            Assert.Equal("q1", File.ReadAllText(Path.Combine(root, "out2", "sub", "問題.txt")));
        }

        [Fact]
        public void UnZip_ReturnsFalseForAFileThatIsNoZip()
        {
            string root = TestFolder.Create();
            string notZip = Path.Combine(root, "a.zip");
            // The file has a .zip extension but plain text content.
            File.WriteAllText(notZip, "not a zip");

            Assert.False(new ZipController().UnZip(notZip, Path.Combine(root, "out")));
        }
    }
}
