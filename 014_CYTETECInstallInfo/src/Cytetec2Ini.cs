/*
 * Reads a backed-up INI through the kernel32 profile API into a list of CdRomDefSectionInfo, one
 * per CD-ROM entry. SetCytetecIniInfo is the entry point. It reads the count under CDROMCNT, then
 * reads each CDROMDEF section and, up to that section's ExistDbCnt, the matching DBDEF sections,
 * whose DbCtrl values become file names. The public list is replaced as a whole, so read it only
 * after SetCytetecIniInfo returns.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.IO;

namespace CYTETECInstallInfo
{
    /// <summary>
    /// Loads the CDROMDEF sections of a backed-up CYTETEC2 INI into AllCdRomDefSectionInfo.
    /// </summary>
    class Cytetec2Ini
    {
		//ファイル名
		public const string StrCytetecIni = "bak_CYTETEC2.ini";
		/// <summary>
		/// Starts empty from the constructor and keeps its previous contents when the INI file does
		/// not exist.
		/// </summary>
		public List<CdRomDefSectionInfo> AllCdRomDefSectionInfo;

		public Cytetec2Ini()
		{
			AllCdRomDefSectionInfo = new List<CdRomDefSectionInfo>();
		}
		// INIの情報を各メンバー変数に格納する
		public void SetCytetecIniInfo(string CytetecIniPath)
		{
			if (File.Exists(CytetecIniPath))
			{
				AllCdRomDefSectionInfo = GetAllCdRomDefSection(CytetecIniPath);
			}
		}

		private List<CdRomDefSectionInfo> GetAllCdRomDefSection(string IniPath)
		{
			List<CdRomDefSectionInfo> AllCdRomDefSectionInfo = new List<CdRomDefSectionInfo>();
			{
				// A missing key or section yields 0 and so an empty list; indices start at 1, so
				// CdRomCnt=2 reads CDROMDEF1 and CDROMDEF2.
				uint CdRomCnt = IniFile.GetPrivateProfileInt("CDROMCNT", "CdRomCnt", 0, IniPath);

				for (uint Index = 1; Index <= CdRomCnt; Index++)
				{
					AllCdRomDefSectionInfo.Add(GetOneCdRomDefSection("CDROMDEF", Index, IniPath));
				}
			}
			return AllCdRomDefSectionInfo;
		}

		private CdRomDefSectionInfo GetOneCdRomDefSection(string CdRomDefSection, uint CdRomDefIndex, string IniPath)
		{
			CdRomDefSectionInfo OneCdRonDefSection = new CdRomDefSectionInfo();
			// One buffer serves every read; each call overwrites it, and a missing key leaves the
			// empty default in it.
			StringBuilder Temp = new StringBuilder(1024);

			string ThisDefSection = CdRomDefSection + CdRomDefIndex;
			IniFile.GetPrivateProfileString(ThisDefSection, "CdRomId", "", Temp, (uint)(Temp.Capacity), IniPath);
			OneCdRonDefSection.CdRomId = Temp.ToString();

			IniFile.GetPrivateProfileString(ThisDefSection, "CdRomVer", "", Temp, (uint)(Temp.Capacity), IniPath);
			OneCdRonDefSection.CdRomVer = Temp.ToString();

			IniFile.GetPrivateProfileString(ThisDefSection, "MasterName", "", Temp, (uint)(Temp.Capacity), IniPath);
			OneCdRonDefSection.MasterName = Temp.ToString();

			uint ExistDbCnt = IniFile.GetPrivateProfileInt(ThisDefSection, "ExistDbCnt", 0, IniPath);
			OneCdRonDefSection.DbCtrlLower = GetDbCtrlLower(CdRomDefIndex, ExistDbCnt, IniPath);

			return OneCdRonDefSection;
		}

		private List<string> GetDbCtrlLower(uint CdRomDefIndex, uint DbDefNumber, string IniPath)
		{
			List<string> Dbctrls = new List<string>();
			StringBuilder Dbctrl = new StringBuilder(1024);
			string ThisDbSection = "DBDEF" + CdRomDefIndex;
			bool AddHyphen = false;

			// The hyphen is added once either number reaches 10: CD 3 reads DBDEF31 to DBDEF39 and
			// then DBDEF3-10, while CD 12 reads DBDEF12-1 onward.
			if (CdRomDefIndex >= 10)
			{
				ThisDbSection = ThisDbSection + "-";
				AddHyphen = true;
			}

			for (uint Index = 1; Index <= DbDefNumber; Index++)
			{
				if ((AddHyphen == false) && (Index >= 10))
				{
					ThisDbSection = ThisDbSection + "-";
					AddHyphen = true;
				}
				IniFile.GetPrivateProfileString(ThisDbSection + Index, "DbCtrl", "", Dbctrl, (uint)(Dbctrl.Capacity), IniPath);
				// Only the file name part of DbCtrl is kept; a missing value adds an empty string,
				// so the list length always equals DbDefNumber.
				Dbctrls.Add(Path.GetFileName(Dbctrl.ToString()));
			}

			return Dbctrls;
		}
    }
}
