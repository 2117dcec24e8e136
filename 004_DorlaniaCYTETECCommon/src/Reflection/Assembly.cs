/*
 * Returns the full path of the process executable: GetModuleFileName with a null module handle
 * names the file of the current process rather than of this assembly.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Reflection;

namespace Dorlania.CYTETEC.Common.Reflection
{
	public static class Assembly
	{
		[DllImport("kernel32.dll")]
		private static extern IntPtr GetModuleFileName(IntPtr hModule, StringBuilder lpFileName, uint nSize);

		public static string GetEntryAssemblyLocation()
		{
			// 260 characters matches the classic Windows MAX_PATH limit.
			const int PATH_SIZE = 260;
			var exe_path = new StringBuilder(PATH_SIZE);
			GetModuleFileName(IntPtr.Zero, exe_path, PATH_SIZE);
			return System.IO.Path.GetFullPath(exe_path.ToString());
		}
	}
}
