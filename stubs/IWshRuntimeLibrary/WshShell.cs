// Stand-in for the Windows Script Host COM interop (IWshRuntimeLibrary), which exists only on Windows.
// It holds just what 004 IO.Path.ParseLnkShortcutFile calls: a shell that opens a shortcut file, and the
// shortcut's TargetPath, read from the .lnk file's LinkInfo (local base path + common path suffix).
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public class IWshShell_Class
    {
        public object CreateShortcut(string pathLink)
        {
            return new IWshShortcut_Class(pathLink);
        }
    }

    public class IWshShortcut_Class
    {
        private const int HasLinkTargetIdList = 0x1;
        private const int HasLinkInfo = 0x2;
        private const int VolumeIdAndLocalBasePath = 0x1;

        public IWshShortcut_Class(string pathLink)
        {
            TargetPath = "";
            if (File.Exists(pathLink))
                TargetPath = ReadTargetPath(File.ReadAllBytes(pathLink));
        }

        public string TargetPath { get; set; }

        private static string ReadTargetPath(byte[] data)
        {
            if (data.Length < 0x4C || BitConverter.ToInt32(data, 0) != 0x4C)
                throw new InvalidDataException("not a shell link file");
            int flags = BitConverter.ToInt32(data, 0x14);
            int pos = 0x4C;
            if ((flags & HasLinkTargetIdList) != 0)
                pos += 2 + BitConverter.ToUInt16(data, pos);
            if ((flags & HasLinkInfo) == 0)
                return "";
            int infoFlags = BitConverter.ToInt32(data, pos + 8);
            if ((infoFlags & VolumeIdAndLocalBasePath) == 0)
                return "";
            string basePath = ReadAnsi(data, pos + BitConverter.ToInt32(data, pos + 16));
            string suffix = ReadAnsi(data, pos + BitConverter.ToInt32(data, pos + 24));
            return basePath + suffix;
        }

        private static string ReadAnsi(byte[] data, int offset)
        {
            int end = offset;
            while (end < data.Length && data[end] != 0)
                end++;
            return Encoding.Default.GetString(data, offset, end - offset);
        }
    }
}
