using System.IO;
using Dorlania.CYTETEC.Presentation;
using Xunit;

namespace Cytetec.Tests.Presentation
{
    public class IniFileTests
    {
        // The start reads [COMMON] SUBJECT of Data/CytetecData.ini with "MATH" as its default
        // (InitializePresentation.Initialize); the call goes through cytetec_presen.exe.config's dllmap.
        [Fact]
        public void CytetecDataIni_SubjectReadOrDefault()
        {
            string ini = Path.Combine(TestFolder.Create(), "CytetecData.ini");
            File.WriteAllText(ini, "[COMMON]\r\nSUBJECT=ENGLISH\r\n");

            Assert.Equal("ENGLISH", new IniFile(ini).GetValue("COMMON", "SUBJECT", "MATH"));
            Assert.Equal("MATH", new IniFile(ini).GetValue("COMMON", "MODE", "MATH"));
            Assert.Equal("MATH", new IniFile(ini + ".none").GetValue("COMMON", "SUBJECT", "MATH"));
        }
    }
}
