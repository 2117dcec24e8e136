using System.IO;
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML;
using Xunit;

namespace Cytetec.Tests.PrintXML
{
    public class PrintControllerTests
    {
        [Fact]
        public void SaveThenLoad_GivesBackTheSetValuesAndTheDefaults()
        {
            string dir = TestFolder.Create();
            string ini = Path.Combine(dir, "print.ini");
            File.WriteAllText(ini, "");
            var saved = new PrintController(dir, "print.xml", ini);
            saved.Author = "先生";
            saved.PrintStyle_Paper_Size = 3;
            saved.PrintStyle_ProblemNumber_StartNumber = 5;
            saved.Font_Change_JFontFace = saved.Font_Change_UFontFace = "MS Mincho";
            // Save needs every style set; each getter copies its default into the print.
            foreach (var property in typeof(PrintController).GetProperties())
                property.GetValue(saved);
            Assert.True(saved.Save("print.xml"));

            var loaded = new PrintController(dir, "print.xml", ini);
            Assert.True(loaded.Load("print.xml"));

            Assert.Equal("先生", loaded.Author);
            Assert.Equal("", loaded.Comment);
            Assert.Equal(3, loaded.PrintStyle_Paper_Size);
            Assert.Equal(5, loaded.PrintStyle_ProblemNumber_StartNumber);
            Assert.Equal("書名", loaded.PrintStyle_HeaderFooter_Title_String);
            Assert.False(loaded.Load("missing.xml"));
        }
    }
}
