/*
 * Value structs that carry CD-ROM and package records between the INI, cdrom.def and XML readers
 * and writers. Copying one copies its fields, but a copied DbDir or DbCtrlLower still points at
 * the same List, so a change to that list through one copy shows in every copy.
 */
using System.Collections.Generic;

namespace CYTETECInstallInfo
{
    /// <summary>1枚のCD-ROM(cdrom.def)またはパッケージリストの1パッケージの情報</summary>
    public struct CdRomDefInfo
    {
        public string CdRomId;
        public string CdRomName;
        public string CdRomVer;
        public string MasterName;
        public string GroupNo;
        public string Nendo;
        /// <summary>
        /// Joined with ':' into the DbDir attribute when written, and compared entry by entry in
        /// order when telling packages on the same disc apart.
        /// </summary>
        public List<string> DbDir;
        public string CdRomDefPath;
        public bool bInstalled;
        public string NeoId;
        public string NeoGroupId;
        public string ItemNo;
    }

    /// <summary>CYTETEC2のINIのCDROMDEFセクション1つ分の情報</summary>
    public struct CdRomDefSectionInfo
    {
        public string CdRomId;
        public string CdRomVer;
        public string MasterName;
        public List<string> DbCtrlLower;
    }

    /// <summary>同じCD-ROM IDの旧年度版と新年度版の組</summary>
    public struct Installed2Packages
    {
        public string CdRomId;
        public InstalledPackage OldPack;
        public InstalledPackage NewPack;
    }

    public struct InstalledPackage
    {
        public int index;
        public string Year;
        public bool bInstalled;
    }
}
