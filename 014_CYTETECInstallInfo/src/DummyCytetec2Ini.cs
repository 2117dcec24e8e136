/*
 * Reads and writes keys of the CDROMDEF1 section of an INI file through the kernel32 profile API.
 * Every method first requires the path to exist and to end in .ini, compared case-insensitively.
 * Otherwise the reads give their empty defaults and RewriteGroup writes nothing. The Group key
 * marks a network install, and GroupSyn selects a subject folder name.
 */
using System;
using System.Linq;
using System.Text;

using System.IO;

namespace CYTETECInstallInfo
{
    public class DummyCytetec2Ini
    {
		public DummyCytetec2Ini()
		{
		}

		public static bool HasWroteGroup(string IniPath)
		{
			bool Result = false;
			StringBuilder Group = new StringBuilder(1024);
			if (File.Exists(IniPath) && (Path.GetExtension(IniPath).ToLower() == ".ini"))
			{
				string ThisSection = string.Format("{0}{1}", "CDROMDEF", 1);
				IniFile.GetPrivateProfileString(ThisSection, "Group", "", Group, (uint)(Group.Capacity), IniPath);
				// False when the key is missing; the value must equal network exactly, including
				// case.
				Result = (Group.ToString() == "network");
			}
			return Result;
		}

		public static void RewriteGroup(string IniPath)
		{
			if (File.Exists(IniPath) && (Path.GetExtension(IniPath).ToLower() == ".ini"))
			{
				string ThisSection = string.Format("{0}{1}", "CDROMDEF", 1);
				// Creates the section or key if absent, so HasWroteGroup and IsNetworkInstall
				// return true afterwards.
				IniFile.WritePrivateProfileString(ThisSection, "Group", "network", IniPath);
			}
		}

		public static string GetSubjectString(string IniPath)
		{
			string SubjectPath = "";
			string CdName = "";
			StringBuilder GroupSyn = new StringBuilder(1024);

			if (File.Exists(IniPath) && (Path.GetExtension(IniPath).ToLower() == ".ini"))
			{
				string ThisSection = string.Format("{0}{1}", "CDROMDEF", 1);
				IniFile.GetPrivateProfileString(ThisSection, "GroupSyn", "", GroupSyn, (uint)(GroupSyn.Capacity), IniPath);
				CdName = GroupSyn.ToString();
			}

			// The science test runs first, so a value containing both kinds of name yields
			// science; no match, or no readable file, yields an empty string.
			if (CdName.Contains("Buturi") || CdName.Contains("Kagaku") || CdName.Contains("Seibutu"))
			{
				SubjectPath = "science";
			}
			else if (CdName.Contains("Suugaku"))
			{
				SubjectPath = "math";
			}
			return SubjectPath;
		}

		public static bool IsNetworkInstall(string IniPath)
		{
			string Sentence = "";
			StringBuilder Group = new StringBuilder(1024);

			if (File.Exists(IniPath) && (Path.GetExtension(IniPath).ToLower() == ".ini"))
			{
				string ThisSection = string.Format("{0}{1}", "CDROMDEF", 1);
				IniFile.GetPrivateProfileString(ThisSection, "Group", "", Group, (uint)(Group.Capacity), IniPath);
				Sentence = Group.ToString();
			}
			return (Sentence == "network");
		}
    }
}
