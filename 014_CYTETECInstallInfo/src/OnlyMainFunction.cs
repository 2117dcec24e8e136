/*
 * Runs a fixed sequence of InstallInfoXml calls against hard-coded files under C:\CytetecNeoMath
 * and on drives D: and J:, calling each entry point at least once. Paths are built by joining
 * folder strings with a backslash, and several variables name the same old_cytetec_id.xml or
 * inst_package.xml file. The calls run one after another on these shared files. Only the
 * GetSerialNumberType result is kept, and it feeds the first IsValidSerialNumber call; all other
 * results are dropped.
 */
using System.Windows.Forms;
using CYTETECInstallInfo;

namespace CYTETECInstallInfo
{
    class OnlyMainFunction
    {
	    public static void Main()
	    {
			// テスト用
		    string RootFolder = "C:\\CytetecNeoMath";
		    string DataFolder = RootFolder + "\\Data";
		    string OldXmlFolder = DataFolder + "\\Old";
		    string TestIniPath = OldXmlFolder + "\\" + "bak_cytetec2.ini";
		    string TestXmlPath = OldXmlFolder + "\\" + "old_cytetec_id.xml";

		    string OutputXmlPath = OldXmlFolder + "\\" + "old_installed_info.xml";
		    InstallInfoXml.OutputXmlReadingIniAndOldIdXml(TestIniPath, TestXmlPath, OutputXmlPath);

		    string OldXmlPath = DataFolder + "\\" + "old_installed_info.xml";
		    string NewXmlPath = DataFolder + "\\" + "inst_package.xml";
		    InstallInfoXml.UpdateInstallStatus(OldXmlPath, NewXmlPath);

		    string filename = "120";
		    string deffile = "D:\\cdrom.def";
		    string NetXmlPath = OldXmlFolder + "\\" + "old_cytetec_id.xml";
		    InstallInfoXml.IsValidInsertedCdRom(filename, deffile, NetXmlPath);

		    // Candidate DVD ids, checked against the XML file on drive J:.
		    string[] DvdIds = {"88", "222", "333", "10101", "101"};
		    string JudgeXml = "J:\\dvd_id.xml";
		    InstallInfoXml.IsValidInsertedDvdRom(DvdIds, JudgeXml);
		    string DefPath =  "D:\\cdrom.def";
		    string NewId = OldXmlFolder + "\\" + "old_cytetec_id.xml";
		    InstallInfoXml.GetIdFromMedia(DefPath, NewId, false);

		    string GiveftId = "113";
		    string InstPackagePath = DataFolder + "\\" + "inst_package.xml";
		    string OldCytetecIdPath = OldXmlFolder + "\\" + "old_cytetec_id.xml";

		    // The type found for id 113 is passed as Stype to the next serial number check.
		    int result = InstallInfoXml.GetSerialNumberType(GiveftId, InstPackagePath, OldCytetecIdPath);
		    string ftid = GiveftId;
		    string inst_package = DataFolder + "\\" + "inst_package.xml";
		    string new_cytetec_id = OldXmlFolder + "\\" + "old_cytetec_id.xml";
		    string GivenLicense = "67777"; 
		    int Stype = result;
			InstallInfoXml.IsValidSerialNumber(ftid, inst_package, new_cytetec_id, GivenLicense, Stype);
		    ftid = "10101";
		    GivenLicense = "HMAS:1101111:C111:1111SEL";
			// This second check passes type 0 directly instead of a looked-up value.
			InstallInfoXml.IsValidSerialNumber(ftid, inst_package, new_cytetec_id, GivenLicense, 0);

		    string[] LicKeys = {"132", "203"};
		    string DorlaniaXmlPath = DataFolder + "\\" + "inst_package.xml";
		    InstallInfoXml.MatchInstallFlagBetweenDorlaniaAndPriberen(LicKeys, DorlaniaXmlPath);

		    // Each entry joins an id and a license with a comma. The first entry has an empty
		    // license, and id 113 appears twice with different licenses.
		    string[] FtIdLics = new string[5];
		    FtIdLics[0] = "136,";
		    FtIdLics[1] = "113,66666";
		    FtIdLics[2] = "139,HMES:1011111:C100";
		    FtIdLics[3] = "10101,HMAS:1101111:C111:1111SEL";
		    FtIdLics[4] = "113,77777";
		    bool IsExeAdded = true;
		    string NewCytetecXmlPath = DataFolder + "\\" + "inst_package.xml";
		    string OldCytetecXmlPath = OldXmlFolder + "\\" + "old_cytetec_id.xml";
		    string LicensePath = DataFolder + "\\" + "license.xml";
			// This overload takes the id and license pairs first and the flag last.
			InstallInfoXml.EditLicenseXmlInstalling(FtIdLics, NewCytetecXmlPath, OldCytetecXmlPath, LicensePath, IsExeAdded);

		    string[] DelFtId = {"113", "165", "166"};
		    string DelXmlPath = DataFolder + "\\" + "inst_package.xml";
		    string DelLicensePath = DataFolder + "\\" + "license.xml";
		    // Runs after the install edit, on the same inst_package.xml and license.xml.
		    InstallInfoXml.EditLicenseXmlUninstalling(DelFtId, DelXmlPath, DelLicensePath);

		    string[] FtIdMulPriberen = new string[2];
		    FtIdMulPriberen[0] = "113";
		    FtIdMulPriberen[1] = "139";
		    bool IsMulExeAdded = true;
		    string OldIniPath = OldXmlFolder + "\\" + "bak_cytetec2.ini";
		    string MulNewCytetecXmlPath = DataFolder + "\\" + "inst_package.xml";
		    string MulOldCytetecXmlPath = OldXmlFolder + "\\" + "old_cytetec_id.xml";
		    string MulLicensePath = DataFolder + "\\" + "license.xml";
			// This overload takes bare ids, the flag in second place and the backed-up INI path,
			// with no licenses.
			InstallInfoXml.EditLicenseXmlInstalling(FtIdMulPriberen, IsMulExeAdded, OldIniPath, MulNewCytetecXmlPath, MulOldCytetecXmlPath, MulLicensePath);

		    string ThisFtId = "126";
		    string ThisKey = "HMAS:0002106:P752";
		    string Old7ZeroId = OldXmlFolder + "\\" + "old_cytetec_id.xml";
			InstallInfoXml.CouldBePastSerialNumber(ThisFtId, ThisKey, Old7ZeroId);

		    string ids = "123";
		    string target = "HMAS:0602106:C000";
		    string PastKey = "HMAS:0002106:P752";
		    string old7zero = OldXmlFolder + "\\" + "old_cytetec_id.xml";
			// Reuses the past key given to CouldBePastSerialNumber above, with a different id and
			// target key.
			InstallInfoXml.GetPassedReleaseId(ids, target, PastKey, old7zero);

		    string input = "HMAS:1122222:C232";
			// The result is not kept; the next call takes a separate fixed string, not this
			// output.
			InstallInfoXml.GetEncryptSerialNumber(input);

		    string paramString = "UxRewJdXyBA5zEdlZusr6A==";
			InstallInfoXml.GetDecryptSerialNumber(paramString);
	    }
    }
}
