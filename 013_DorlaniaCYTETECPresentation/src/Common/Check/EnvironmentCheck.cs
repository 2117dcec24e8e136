/*
 * Reads the running Windows version once, in the constructor, through RtlGetVersion into a struct
 * kept for the instance, then answers whether IE 11 or later is present. IsIE11OrLater tests that
 * version first: major 6 minor 3 or higher returns true at once, and major below 6 or exactly 6.0
 * returns false. Only the versions in between fall through to reading the file version of
 * mshtml.dll in the system folder. The private helpers swallow exceptions and return their
 * starting values instead.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;

namespace Dorlania.CYTETEC.Presentation.Common.Check
{
    public class EnvironmentCheck
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct OSVERSIONINFOEX
        {
            public uint dwOSVersionInfoSize;
            public uint dwMajorVersion;
            public uint dwMinorVersion;
            public uint dwBuildNumber;
            public uint dwPlatformId;

            /// <summary>
            /// With CharSet.Unicode this is 128 UTF-16 characters, 256 bytes inline, so the
            /// marshaled struct is 20 + 256 + 6 + 2 = 284 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;

            public short wServicePackMajor;
            public short wServicePackMinor;
            public short wSuiteMask;
            public byte wProductType;
            public byte wReserved;
        }

        [DllImport("ntdll.dll", EntryPoint = "RtlGetVersion", SetLastError = true)]
        public static extern int RtlGetVersion([In, Out] ref OSVERSIONINFOEX lpVersionInformation);

        private OSVERSIONINFOEX verInfo;
        public EnvironmentCheck()
        {
            verInfo = new OSVERSIONINFOEX();
            // Must be filled in before the call: with this layout Marshal.SizeOf gives 284, and
            // RtlGetVersion uses that size to know how much of the struct it may fill.
            verInfo.dwOSVersionInfoSize = (uint)Marshal.SizeOf(verInfo);
            RtlGetVersion(ref verInfo);
        }

        /// <summary>
        /// IE11以上がインストールされているか確認
        /// </summary>
        public bool IsIE11OrLater()
        {
            // IEバージョン確認
            // Windows8.1は無条件でtrue
            bool isCheck = IsWindows8_1OrLater();
            if (!isCheck && !IsWindowsVistaOrLower())
                isCheck = GetIEMajorVersion() >= 11;
            return isCheck;
        }

        /// <summary>
        /// 現在のOSがWindows8.1以降か調べる
        /// </summary>
        private bool IsWindows8_1OrLater()
        {
            bool isCheck = true;

            try
            {
                isCheck = (verInfo.dwMajorVersion > 6 || (verInfo.dwMajorVersion == 6 && verInfo.dwMinorVersion >= 3));
            }
            catch (Exception ex)
            {
            }
            return isCheck;
        }

        /// <summary>
        /// 現在のOSがVista以下か調べる
        /// </summary>
        private bool IsWindowsVistaOrLower()
        {
            bool isCheck = false;
            try
            {
                isCheck = (verInfo.dwMajorVersion < 6 || (verInfo.dwMajorVersion == 6 && verInfo.dwMinorVersion == 0));
            }
            catch (Exception ex)
            {
            }
            return isCheck;
        }

        /// <summary>
        /// 現在のIE（mshtml.dll）のメジャーバージョンを取得する
        /// 取得失敗時は0
        /// </summary>
        private int GetIEMajorVersion()
        {
            int majorVersion = 0;
            // mshtml.dllのパス
            string filename = String.Format("{0}\\mshtml.dll", Environment.GetFolderPath(Environment.SpecialFolder.System));

            if (File.Exists(filename))
            {
                try
                {
                    System.Diagnostics.FileVersionInfo info = System.Diagnostics.FileVersionInfo.GetVersionInfo(filename);
                    // Takes only the first part of the file version, so 11.0.x.y gives 11.
                    majorVersion = info.FileMajorPart;
                }
                catch (Exception ex)
                {
                }
            }
            return majorVersion;
        }
    }
}
