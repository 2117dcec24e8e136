using System.IO;
using System.Linq;
using Dorlania.CYTETEC.Presentation;
using Xunit;

namespace Cytetec.Tests.Presentation
{
    public class EditFileInformationTests
    {
        [Fact]
        public void CreateList_FindsTheSameNamedDocx()
        {
            string folder = TestFolder.Create();
            File.WriteAllText(Path.Combine(folder, "page1.docx"), "");
            File.WriteAllText(Path.Combine(folder, "page2.docx"), "");

            var list = EditFileInformation.CreateList(Path.Combine(folder, "page1.swf"));
            Assert.Equal(new[] { "page1.docx" }, list.Select(i => i.FileName));
        }
    }
}
