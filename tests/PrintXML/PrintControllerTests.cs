/*
 * Round-trips PrintController through Save and Load in a fresh temp folder. Values set before
 * saving come back as set, and values never set come back as defaults from the ini file or
 * built-in values. Loading a file that does not exist returns false. The second test starts from a
 * bare print XML holding one problem. It checks that the problem's search-setting XML survives a
 * save and reload, and that a problem's new-format string can be set and then read back.
 */
using System.IO;
using System.Text;
using System.Xml.Linq;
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
            // The ini is empty, so the title at the end falls back to the built-in default.
            File.WriteAllText(ini, "");
            var saved = new PrintController(dir, "print.xml", ini);
            saved.Author = "先生";
            saved.PrintStyle_Paper_Size = 3;
            saved.PrintStyle_ProblemNumber_StartNumber = 5;
            // The chained assignment gives the Japanese and the other font face the same name.
            saved.Font_Change_JFontFace = saved.Font_Change_UFontFace = "MS Mincho";
            // Each getter copies its default into the print, so the saved file holds every style.
            foreach (var property in typeof(PrintController).GetProperties())
                property.GetValue(saved);
            Assert.True(saved.Save("print.xml"));

            var loaded = new PrintController(dir, "print.xml", ini);
            Assert.True(loaded.Load("print.xml"));

            Assert.Equal("先生", loaded.Author);
            // Comment was never set, yet it loads as an empty string, not null.
            Assert.Equal("", loaded.Comment);
            Assert.Equal(3, loaded.PrintStyle_Paper_Size);
            Assert.Equal(5, loaded.PrintStyle_ProblemNumber_StartNumber);
            Assert.Equal("書名", loaded.PrintStyle_HeaderFooter_Title_String);
            // A missing file makes Load return false rather than throw.
            Assert.False(loaded.Load("missing.xml"));
        }

        [Fact]
        public void UnsetValuesAndAProblemsSearchSetting_SurviveSaveAndLoad()
        {
            string dir = TestFolder.Create();
            string ini = Path.Combine(dir, "print.ini");
            File.WriteAllText(ini, "[printstyle]\r\nHyoudai = 題\r\n", new UTF8Encoding(false));
            string search = "<SearchSetting><informationxmldata><searchcondition unit=\"1\" /></informationxmldata></SearchSetting>";
            // This print has no style elements, only one problem with its search setting.
            File.WriteAllText(Path.Combine(dir, "old.xml"), "<Print><Problems><Problem>" + search + "</Problem></Problems></Print>");
            var print = new PrintController(dir, "old.xml", ini);
            Assert.True(print.Load("old.xml"));

            Assert.True(print.Save("new.xml"));
            var loaded = new PrintController(dir, "new.xml", ini);
            Assert.True(loaded.Load("new.xml"));

            // The expected text is the XML re-serialized by XElement, so the getter returns that
            // formatting rather than the raw input string.
            Assert.Equal(XElement.Parse(search).ToString(), loaded.GetProblemsProblemSearchConditionString(0));
            // The title here is the ini value, because old.xml never held one.
            Assert.Equal("題", loaded.PrintStyle_HeaderFooter_Title_String);
            string both = "<informationxmldata><searchcondition /><probleminformations /></informationxmldata>";
            loaded.SetProblemsProblemNewString(0, both);
            // Reading the string back gives the normalized XML, with both child elements kept.
            Assert.Equal(XElement.Parse(both).ToString(), loaded.GetProblemsProblemNewString(0));
        }
    }
}
