using System.IO;
using Dorlania.CYTETEC.Common.Package;
using Xunit;

namespace Cytetec.Tests.DBCommon
{
    public class InstallInfoTests
    {
        [Fact]
        public void StartableOnlyWithLatestInstallInfo()
        {
            // Startable only checks that this file exists under ../../Data beside the assembly. A
            // bare [USER] section is enough to make it true.
            string data = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(InstallInfo).Assembly.Location), "../../Data"));
            string ini = Path.Combine(data, "LatestInstallInfo.ini");
            Directory.CreateDirectory(data);
            File.Delete(ini);
            Assert.False(InstallInfo.Startable());

            File.WriteAllText(ini, "[USER]\r\n");
            try
            {
                Assert.True(InstallInfo.Startable());
            }
            finally
            {
                // The file is removed so the next run starts again from the false case.
                File.Delete(ini);
            }
        }
    }
}
