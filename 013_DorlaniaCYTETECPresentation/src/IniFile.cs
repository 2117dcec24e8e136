/*
 * Reads single values from an INI file through the Win32 GetPrivateProfileString call, against a
 * path fixed per instance.
 */
namespace Dorlania.CYTETEC.Presentation
{
	using System.Text;
	using System.Runtime.InteropServices;

	public class IniFile
	{
		private string filePath { get; set; }

		[DllImport("kernel32.dll")]
		private static extern int GetPrivateProfileString(string lpApplicationName, string lpKeyName, string lpDefault, StringBuilder lpReturnedstring, int nSize, string lpFileName);

		public IniFile(string filePath)
		{
			this.filePath = filePath;
		}

		public string GetValue(string section, string key, string defaultvalue = "")
		{
			// The buffer size passed includes the terminating null, so values longer than 255
			// characters come back truncated.
			var resultvalue = new StringBuilder(256);
			GetPrivateProfileString(section, key, defaultvalue, resultvalue, resultvalue.Capacity, this.filePath);

			return resultvalue.ToString();
		}
	}
}
