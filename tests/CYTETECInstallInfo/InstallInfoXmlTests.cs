using System.IO;
using System.Linq;
using System.Xml.Linq;
using CYTETECInstallInfo;
using Xunit;

namespace Cytetec.Tests.CYTETECInstallInfo
{
    public class InstallInfoXmlTests
    {
        // Needs the kernel32 INI stand-in (Cytetec2Ini reads bak_cytetec2.ini through GetPrivateProfile*).
        [Fact]
        public void OldInstallFromIniIsCarriedIntoInstPackage()
        {
            string dir = TestFolder.Create();
            string ini = Path.Combine(dir, "bak_cytetec2.ini");
            File.WriteAllLines(ini, new[]
            {
                "[CDROMCNT]", "CdRomCnt=1",
                "[CDROMDEF1]", "CdRomId=K_MATH2A", "CdRomVer=2.0", "MasterName=M", "ExistDbCnt=1",
                "[DBDEF11]", "DbCtrl=MATH2A",
            });
            // Only package 201 matches the INI's CdRomId and CdRomVer. Package 202 is in the id
            // file but not in the INI, so it must not count as an old install.
            string oldId = Path.Combine(dir, "old_cytetec_id.xml");
            File.WriteAllText(oldId, "<packages>"
                + "<package Id=\"201\" GroupId=\"1\" CdRomId=\"K_MATH2A\" CdRomVer=\"2.0\" Nendo=\"99\" DbDir=\"MATH2A\"/>"
                + "<package Id=\"202\" GroupId=\"1\" CdRomId=\"K_PHYS1A\" CdRomVer=\"1.0\" Nendo=\"99\" DbDir=\"PHYS1A\"/>"
                + "</packages>");
            string output = Path.Combine(dir, "old_installed_info.xml");
            string instPackage = Path.Combine(dir, "inst_package.xml");
            File.WriteAllText(instPackage, "<packages><package Id=\"201\" print=\"false\"/><package Id=\"202\"/><package Id=\"203\"/></packages>");

            InstallInfoXml.OutputXmlReadingIniAndOldIdXml(ini, oldId, output);
            InstallInfoXml.UpdateInstallStatus(output, instPackage);

            // A package with no asoldprint attribute maps to null. 201 is expected to get "true"
            // even though it has print="false".
            var flags = XDocument.Load(instPackage).Root.Elements("package")
                .ToDictionary(p => (string)p.Attribute("Id"), p => (string)p.Attribute("asoldprint"));
            Assert.Equal("true", flags["201"]);
            Assert.Null(flags["202"]);
            Assert.Null(flags["203"]);
        }

        [Fact]
        public void LicenceXmlRecordsSerialsEncryptedAndErasesUninstalledPackages()
        {
            string dir = TestFolder.Create();
            string license = Path.Combine(dir, "license.xml");

            // Each entry is either "Id,serial" or a bare Id. The bare "203" is expected not to
            // appear in license.xml. The package files named here are never created in this
            // folder.
            InstallInfoXml.EditLicenseXmlInstalling(new[] { "201,HMAS:1122222:C232", "202,HMES:1011111:C100", "203" },
                Path.Combine(dir, "inst_package.xml"), Path.Combine(dir, "old_cytetec_id.xml"), license, true);

            var packages = XDocument.Load(license).Root.Element("packages").Elements("package").ToList();
            Assert.Equal(new[] { "201", "202" }, packages.Select(p => (string)p.Attribute("Id")));
            var serial = packages[0].Element("serial_numbers").Element("serial_number");
            Assert.NotEqual("HMAS:1122222:C232", (string)serial.Attribute("number"));
            Assert.Equal("HMAS:1122222:C232", InstallInfoXml.GetDecryptSerialNumber((string)serial.Attribute("number")));

            // Uninstalling 201 removes only its package element, so 202 and its serials stay.
            InstallInfoXml.EditLicenseXmlUninstalling(new[] { "201" }, Path.Combine(dir, "inst_package.xml"), license);

            Assert.Equal(new[] { "202" }, XDocument.Load(license).Root.Element("packages").Elements("package").Select(p => (string)p.Attribute("Id")));
        }

        [Fact]
        public void SerialsPutInTheTempFileAreRecordedForTheirPackage()
        {
            string dir = TestFolder.Create();
            string license = Path.Combine(dir, "license.xml");
            // The temp file holds two serials for 301 and one for 302. Installing 301 alone should
            // record both of 301's serials, in order, and none of 302's.
            TempSerialXml.Write(new[] { "301,HMAS:0602106:C000", "302,HMAS:0002106:P752", "301,HMAS:1122222:C232" }.ToList());
            try
            {
                InstallInfoXml.EditLicenseXmlInstalling(new[] { "301" }, true, Path.Combine(dir, "bak_cytetec2.ini"),
                    Path.Combine(dir, "inst_package.xml"), Path.Combine(dir, "old_cytetec_id.xml"), license);
            }
            finally
            {
                // The temp serial file is written without a path into dir. It is deleted even if
                // installing throws, so other tests never read it.
                TempSerialXml.Delete();
            }

            var numbers = XDocument.Load(license).Descendants("serial_number")
                .Select(s => InstallInfoXml.GetDecryptSerialNumber((string)s.Attribute("number")));
            Assert.Equal(new[] { "HMAS:0602106:C000", "HMAS:1122222:C232" }, numbers);
        }

        [Fact]
        public void SerialEncryptsAndDecryptsBack()
        {
            string encrypted = InstallInfoXml.GetEncryptSerialNumber("HMAS:1122222:C232");

            Assert.NotEqual("HMAS:1122222:C232", encrypted);
            Assert.Equal("HMAS:1122222:C232", InstallInfoXml.GetDecryptSerialNumber(encrypted));
            // Decrypting a serial that was never encrypted gives null rather than the input.
            Assert.Null(InstallInfoXml.GetDecryptSerialNumber("HMAS:1122222:C232"));
        }
    }
}
