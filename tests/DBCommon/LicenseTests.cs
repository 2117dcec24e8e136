using System;
using System.IO;
using System.Xml.Linq;
using CYTETECInstallInfo;
using Dorlania.CYTETEC.Common.Package;
using Xunit;

namespace Cytetec.Tests.DBCommon
{
    public class LicenseTests
    {
        // InstPackage.init names WPF's MessageBox, so Mono can't run it; its per-package rule,
        // the internal License class, is called here directly.
        // Needs the kernel32 INI stand-in: License reads LatestInstallInfo.ini through GetPrivateProfileString.
        [Fact]
        public void NoPackageIsAvailableWithoutALicenceRule()
        {
            string dir = TestFolder.Create();
            string instPackage = Path.Combine(dir, "inst_package.xml");
            File.WriteAllText(instPackage, "<packages/>");
            File.WriteAllText(Path.Combine(dir, "LatestInstallInfo.ini"), "[USER]\r\nNetworkInstall=0\r\n");
            File.WriteAllText(Path.Combine(dir, "license.xml"), "<license><packages>"
                + "<package Id=\"102\"><serial_numbers><serial_number number=\"HMAS1122222C232\" count=\"1\"/></serial_numbers><computers/></package>"
                + "<package Id=\"103\"><serial_numbers><serial_number number=\""
                + InstallInfoXml.GetEncryptSerialNumber("HMAS:1122222:C232") + "\" count=\"1\"/></serial_numbers><computers/></package>"
                + "</packages><computers/></license>");
            Type licenseType = typeof(InstPackage).Assembly.GetType("Dorlania.CYTETEC.Common.Package.License");
            object license = Activator.CreateInstance(licenseType, instPackage, "presen");
            Func<string, bool?> isAvailable = id => (bool?)licenseType.GetMethod("IsAvailable")
                .Invoke(license, new object[] { new XElement("package", new XAttribute("Id", id), new XAttribute("presen", "true")), true });

            // 101: no licence entry and no default licence; 102: a serial that can't be read;
            // 103: a readable serial whose licence count and expiry no rule gives.
            Assert.False(isAvailable("101"));
            Assert.False(isAvailable("102"));
            Assert.False(isAvailable("103"));
            Assert.False((bool)licenseType.GetMethod("ExistsExpirationDate").Invoke(license, new object[] { "103" }));
        }
    }
}
