using System.IO;
using System.Text;
using System.Xml.Linq;
using Dorlania.CYTETEC.Common.FlashLoader.Book;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Cytetec.Tests.FlashLoader
{
    public class PageTests
    {
        [Fact]
        public void GetPageData_FindsBothSidesOfASpreadFromBookXml()
        {
            string bookXml = Path.Combine(TestFolder.Create(), "book.xml");
            File.WriteAllText(bookXml,
                "<index><book>" +
                "<page no=\"1\" position=\"right\" filename=\"p001\" pageno=\"1\"/>" +
                "<page no=\"2\" position=\"left\" filename=\"p002\" pageno=\"2\" title=\"二\"/>" +
                "<page no=\"2\" position=\"right\" filename=\"p003\" pageno=\"3\"/>" +
                "</book></index>");
            XDocument book = XDocument.Load(bookXml);
            string left = null, right = null, leftId = null, leftTitle = null, rightId = null, rightTitle = null;
            int leftNo = 0, rightNo = 0;

            // Spread 2 holds p002 on the left and p003 on the right. The right page has no title,
            // so rightTitle is null.
            Assert.True(Page.GetPageData(book, ref left, ref leftNo, ref right, ref rightNo,
                ref leftId, ref leftTitle, ref rightId, ref rightTitle, 2));
            Assert.Equal(new object[] { "p002", 2, "p003", 3, "二", null }, new object[] { left, leftNo, right, rightNo, leftTitle, rightTitle });

            Assert.True(Page.GetPageData(book, ref left, ref leftNo, ref right, ref rightNo, 1));
            // Spread 1 has no left page, so that side becomes "blank" with page number -1000.
            Assert.Equal(new object[] { "blank", -1000, "p001", 1 }, new object[] { left, leftNo, right, rightNo });

            // There is no spread 3, so the call returns false and left becomes "". GetSpreadNo
            // maps page number 3 to spread 2, and an unknown page to 0.
            Assert.False(Page.GetPageData(book, ref left, ref leftNo, ref right, ref rightNo, 3));
            Assert.Equal("", left);
            Assert.Equal(2, Page.GetSpreadNo(book, 3));
            Assert.Equal(0, Page.GetSpreadNo(book, 9));
        }

        [Fact]
        public void CreatePagePath_ExtractsThePagesAndGivesTheBlankPackageForAMissingSide()
        {
            string blank = BlankPackage();
            string root = TestFolder.Create();
            string zipPath = Path.Combine(root, "book.dat");
            string temp = Path.Combine(root, "temp");
            // The name "p002" is expected to find the entry "page/P002.swf", and the extracted
            // path keeps the entry's folder.
            WriteZip(zipPath, "page/P002.swf", "../p009.swf");

            string left = "p002", right = "blank";
            Assert.True(Page.CreatePagePath(zipPath, temp, ref left, ref right));
            Assert.Equal(Path.Combine(temp, "page/P002.swf"), left);
            Assert.Equal("page/P002.swf", File.ReadAllText(left));
            // A "blank" side resolves to the blank package folder rather than to an extracted
            // file.
            Assert.Equal(blank, right);

            // An entry that would land outside the temp folder is refused, and both names are lost.
            left = "p002";
            right = "p009";
            Assert.False(Page.CreatePagePath(zipPath, temp, ref left, ref right));
            Assert.Null(left);
            Assert.Null(right);
            // The "../" entry must not have been written above the temp folder.
            Assert.False(File.Exists(Path.Combine(root, "p009.swf")));
        }

        /// <summary>CreatePagePath looks for the blank package in ../../Data beside the calling assembly.</summary>
        private static string BlankPackage()
        {
            // The folder is created here so the blank package exists before CreatePagePath looks
            // for it.
            string path = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(PageTests).Assembly.Location), "../../Data", "blank"));
            Directory.CreateDirectory(path);
            return path;
        }

        private static void WriteZip(string zipPath, params string[] names)
        {
            using (var zip = new ZipOutputStream(File.Create(zipPath)))
            {
                foreach (string name in names)
                {
                    zip.PutNextEntry(new ZipEntry(name));
                    // Each entry stores its own name, so reading a file back shows which entry was
                    // extracted there.
                    byte[] data = Encoding.UTF8.GetBytes(name);
                    zip.Write(data, 0, data.Length);
                }
            }
        }
    }
}
