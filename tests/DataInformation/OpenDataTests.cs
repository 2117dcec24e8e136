using System.IO;
using System.Linq;
using System.Text;
using Dorlania.CYTETEC.DataInformation;
using Xunit;

namespace Cytetec.Tests.DataInformation
{
    public class OpenDataTests
    {
        [Fact]
        public void CreatOpenDataCollection_ReadsDataListWithContentAndTypeNames()
        {
            string root = TestFolder.Create("Print");
            string print = Path.Combine(root, "Print");
            Directory.CreateDirectory(Path.Combine(root, "unit1"));
            File.WriteAllText(Path.Combine(root, "unit1", "p1.spr"), "x");
            File.WriteAllText(Path.Combine(print, "Content.xml"),
                "<items><item name=\"算数\" id=\"1\"><item name=\"図形\" id=\"2\"/></item></items>");
            File.WriteAllText(Path.Combine(print, "Datatype.xml"), "<items><item name=\"プリント\" id=\"P\"/></items>");
            // Data.txt is read as Shift_JIS, and the "//" header line is skipped. The content
            // field "2;1" resolves through Content.xml to "算数 図形".
            File.WriteAllLines(Path.Combine(print, "Data.txt"), new[]
            {
                "// folder\tfile\ttype\tcontent",
                "unit1\tp1.spr\tP\t2;1",
                "unit2\tmissing.spr",
            }, Encoding.GetEncoding("Shift_JIS"));

            var content = Items.CreateItems(print, true);
            var types = Items.CreateItems(print, false);
            var list = OpenData.CreatOpenDataCollection(print, root, content, types);

            Assert.Equal(2, list.Count);
            Assert.True(list[0].IsExist);
            Assert.Equal("算数 図形", list[0].ContentString);
            Assert.Equal("プリント", list[0].DataTypeString);
            // A line with only a folder and a file still produces an entry. Its file is missing,
            // so IsExist is false and Content stays null.
            Assert.False(list[1].IsExist);
            Assert.Null(list[1].Content);
            // A whitespace-only folder gives null, not an empty list.
            Assert.Null(OpenData.CreatOpenDataCollection(" ", root));
        }
    }
}
