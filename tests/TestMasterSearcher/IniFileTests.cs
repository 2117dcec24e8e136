/*
 * Writes an install path for the English subject into an old-style TestMaster.ini, reads it back,
 * then deletes the file and finds the path gone.
 */
using System.IO;
using Dorlania.CYTETEC.TestMasterSearcher;
using Xunit;

namespace Cytetec.Tests.TestMasterSearcher
{
    public class IniFileTests
    {
        [Fact]
        public void OldInstallIni_WrittenReadBackAndDeleted()
        {
            string folder = TestFolder.Create();
            string ini = Path.Combine(folder, "TestMaster.ini");

            // A nonzero return means the write succeeded. The path includes Japanese to check that
            // it is read back intact.
            Assert.NotEqual(0u, IniFile.WriteInfoForOldInstallIni("/opt/テスト/MasterEng", Program.SubjectEng, ini));
            Assert.Equal("/opt/テスト/MasterEng", IniFile.GetPathForOldInstallIni(ini, Program.SubjectEng));

            // A successful delete returns an empty string, and reading after the delete also gives
            // an empty string.
            Assert.Equal("", IniFile.DeleteOldInstallIni(ini));
            Assert.Equal("", IniFile.GetPathForOldInstallIni(ini, Program.SubjectEng));
        }
    }
}
