/*
 * Checks that INIFileUtility reads its default print styles from the ini file whose path was given
 * to a PrintController, and uses built-in values for keys the file lacks.
 */
using System.IO;
using System.Text;
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML;
using Xunit;

namespace Cytetec.Tests.PrintXML
{
    public class INIFileUtilityTests
    {
        [Fact]
        public void LoadDefaultStyleValues_ReadsTheIniFileAndFallsBackForMissingKeys()
        {
            string ini = Path.Combine(TestFolder.Create(), "print.ini");
            // The file has no byte-order mark, and the spaces around the first '=' come back
            // trimmed from the title.
            File.WriteAllText(ini, "[printstyle]\r\nHyoudai = 数学プリント\r\nhyoHeight=30\r\n", new UTF8Encoding(false));
            // The controller is built only for its constructor. The utility below is created
            // separately and still reads this ini, so the path must reach it through this call.
            new PrintController(Path.GetDirectoryName(ini), "print.xml", ini);

            var util = new INIFileUtility();
            util.LoadDefaultStyleValues();

            Assert.Equal("数学プリント", util.Default_PrintStyle_HeaderFooter_Title_String);
            Assert.Equal(30, util.Default_PrintStyle_HeaderFooter_FontAttributes_FontHeight);
            // The file has no key for the problem-number font height, so 18 is the built-in
            // fallback.
            Assert.Equal(18, util.Default_PrintStyle_ProblemNumber_FontAttributes_FontHeight);
        }
    }
}
