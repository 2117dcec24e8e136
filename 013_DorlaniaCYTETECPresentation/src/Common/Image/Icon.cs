/*
 * Asks the Windows shell, through SHGetFileInfo, for the large icon of a file or a file type. It
 * converts the returned handle into a frozen WPF BitmapSource for the caller and destroys the
 * native handle once one was obtained. Every failure is reported as false instead of an exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Dorlania.CYTETEC.Presentation.Common.Image
{
    /// <summary>
    /// ファイルの種類のアイコンを取得するクラス
    /// </summary>
    public static class Icon
    {
        private const uint SHGFI_ICON = 0x000000100;
        private const uint SHGFI_LARGEICON = 0x000000000;
        private const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;

        /// <summary>
        /// The sequential Unicode layout must match the native structure that SHGetFileInfo fills.
        /// The ByValTStr sizes are the fixed lengths of its two string buffers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// ファイル(または "*.拡張子")に関連付けられたアイコンを取得する
        /// </summary>
        /// <param name="filePath">ファイルのパス、または "*.html" のような拡張子</param>
        /// <param name="imageSource">取得したアイコン</param>
        /// <returns>取得できた場合 true</returns>
        public static bool GetFileTypeAndIcon(string filePath, ref ImageSource imageSource)
        {
            try
            {
                SHFILEINFO info = new SHFILEINFO();
                uint flags = SHGFI_ICON | SHGFI_LARGEICON;
                // 存在しないファイルは拡張子だけで関連付けを調べる
                if (!System.IO.File.Exists(filePath))
                {
                    // With SHGFI_USEFILEATTRIBUTES the shell looks up the icon from the name and
                    // FILE_ATTRIBUTE_NORMAL alone, which is how a pattern such as "*.html" works.
                    flags |= SHGFI_USEFILEATTRIBUTES;
                }
                // The return value is not checked; success is judged only by whether hIcon was
                // filled.
                SHGetFileInfo(filePath, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), flags);
                if (info.hIcon == IntPtr.Zero)
                {
                    return false;
                }

                try
                {
                    BitmapSource source = Imaging.CreateBitmapSourceFromHIcon(info.hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    // Freezing makes the bitmap read-only and usable from other threads.
                    source.Freeze();
                    imageSource = source;
                }
                finally
                {
                    // The icon handle is destroyed even if the conversion throws.
                    DestroyIcon(info.hIcon);
                }
                return true;
            }
            catch
            {
                // Any exception turns into false. imageSource is assigned only after a successful
                // conversion.
                return false;
            }
        }
    }
}
