/*
 * Declares P/Invoke bindings to the kernel32 private profile functions that the other classes use
 * to read and write INI files.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace CYTETECInstallInfo
{
    class IniFile
    {
	    public const int DefaultIntNumber = 65535;

	    [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileString")]
	    public static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault,
	    StringBuilder lpReturnedString, uint nSize, string lpFileName);

	    /// <summary>
	    /// Binds the ANSI entry point and fills a byte array, so raw bytes come back without string
	    /// conversion.
	    /// </summary>
	    [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringA")]
	    public static extern uint GetPrivateProfileStringByByteArray(string lpAppName, string lpKeyName, string lpDefault,
	    byte[] lpReturnedString, uint nSize, string lpFileName);

	    /// <summary>
	    /// Returns nDefault when the key or section is missing; the callers shown pass 0.
	    /// </summary>
	    [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileInt")]
	    public static extern uint GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName);

	    [DllImport("KERNEL32.DLL", EntryPoint = "WritePrivateProfileString")]
	    public static extern uint WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);
    }
}
