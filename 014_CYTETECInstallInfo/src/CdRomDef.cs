/*
 * Builds a list of package records and decides which of them count as installed. Records come from
 * an INI-style definition file (GetCdRomDefInfo) or from package elements in an XML file
 * (SetAllCdRomDefInfoFromXml). SetInstalledStatus marks the record that matches one found section.
 * It then widens the result, either by matching database directory names or by marking earlier
 * packages of the same subject-unified group. Every call ends by unmarking the older record of a
 * listed old/new pair when both are marked; IsCdRomJ96Math is a separate check on a folder's
 * db.def and font files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;

namespace CYTETECInstallInfo
{
    class CdRomDef
    {
        private const string StrCdRomDef = "cdrom.def";
        public List<string> FullPaths;
        /// <summary>
        /// Shared list that SetAllCdRomDefInfoFromXml appends to and that every installed-status
        /// method scans and updates by index. The elements are value types, so a changed copy must
        /// be assigned back to take effect.
        /// </summary>
        public List<CdRomDefInfo> AllCdRomInfo;

        public CdRomDef()
        {
            FullPaths = new List<string>();
            AllCdRomInfo = new List<CdRomDefInfo>();
        }

        /// <summary>
        /// Returns a record whose fields are all null and whose bInstalled is false when the file
        /// does not exist. Otherwise it fills the six CDROMDEF keys (a missing key gives an empty
        /// string) and then the directory list, which needs CdRomId and CdRomVer already read.
        /// </summary>
        public CdRomDefInfo GetCdRomDefInfo(string DefFilePath)
        {
            CdRomDefInfo Info;
            StringBuilder buf = new StringBuilder(1024);
            initCdRomDefInfo(out Info);
            if (File.Exists(DefFilePath))
            {
                IniFile.GetPrivateProfileString("CDROMDEF", "CdRomId", "", buf, (uint)buf.Capacity, DefFilePath);
                Info.CdRomId = buf.ToString();
                IniFile.GetPrivateProfileString("CDROMDEF", "CdRomName", "", buf, (uint)buf.Capacity, DefFilePath);
                Info.CdRomName = buf.ToString();
                IniFile.GetPrivateProfileString("CDROMDEF", "CdRomVer", "", buf, (uint)buf.Capacity, DefFilePath);
                Info.CdRomVer = buf.ToString();
                IniFile.GetPrivateProfileString("CDROMDEF", "MasterName", "", buf, (uint)buf.Capacity, DefFilePath);
                Info.MasterName = buf.ToString();
                IniFile.GetPrivateProfileString("CDROMDEF", "GroupNo", "", buf, (uint)buf.Capacity, DefFilePath);
                Info.GroupNo = buf.ToString();
                IniFile.GetPrivateProfileString("CDROMDEF", "Nendo", "", buf, (uint)buf.Capacity, DefFilePath);
                Info.Nendo = buf.ToString();
                Info.DbDir = getDbDirInfo(Info.CdRomId, Info.CdRomVer, DefFilePath);
                Info.CdRomDefPath = DefFilePath;
            }
            return Info;
        }

        /// <summary>
        /// Every field is assigned because an out parameter of this value type must be fully
        /// assigned before return; a field added to CdRomDefInfo has to be set here too.
        /// </summary>
        private void initCdRomDefInfo(out CdRomDefInfo Info)
        {
            Info.CdRomId = null;
            Info.CdRomName = null;
            Info.CdRomVer = null;
            Info.MasterName = null;
            Info.GroupNo = null;
            Info.Nendo = null;
            Info.DbDir = null;
            Info.CdRomDefPath = null;
            Info.bInstalled = false;
            Info.NeoId = null;
            Info.NeoGroupId = null;
            Info.ItemNo = null;
        }
        /// <summary>
        /// The InstData value chooses which DBDEFn sections supply directory names: 0 reads only
        /// DBDEF1, 1 reads DBDEF1 through DBDEF&lt;ExistDbCnt&gt;, and 2 or more reads the sections
        /// listed in InstDbdefNo1..InstDbdefNo&lt;InstData&gt;. A negative value returns an empty
        /// list. A section without DbDir adds an empty string rather than being skipped.
        /// </summary>
        private List<string> getDbDirInfo(string CdRomId_, string CdRomVer_, string DefFilePath_)
        {
            uint i;
            List<string> Dbdirs = new List<string>();
            StringBuilder buf = new StringBuilder(1024);
            int iDataValue = getInstDataValue(CdRomId_, CdRomVer_, DefFilePath_);
            if (iDataValue == 0)
            {
                // cdrom.defのInstData行は不要だが、存在した場合は0を入れると
                // cdrom.defのDbDefNo行の値のみが使用される。
                // なので、InstData=0の場合は、DbDefNo行からファイルを特定しに行く。
                IniFile.GetPrivateProfileString("DBDEF1", "DbDir", "", buf, (uint)buf.Capacity, DefFilePath_);
                Dbdirs.Add(buf.ToString());
            }
            else if (iDataValue == 1)
            {
                uint iExistDbCnt = IniFile.GetPrivateProfileInt("CDROMDEF", "ExistDbCnt", 0, DefFilePath_);
                for (i = 1; i <= iExistDbCnt; i++)
                {
                    IniFile.GetPrivateProfileString("DBDEF" + i.ToString(), "DbDir", "", buf, (uint)buf.Capacity, DefFilePath_);
                    Dbdirs.Add(buf.ToString());
                }
            }
            else if (iDataValue >= 2)
            {
                // Example: InstData=3 with InstDbdefNo1=2, InstDbdefNo2=0 and InstDbdefNo3=5
                // collects [2, 5], dropping the zero, and then reads DbDir from DBDEF2 and DBDEF5
                // in that order.
                List<int> InstDbdefNos = new List<int>();
                for (i = 1; i <= iDataValue; i++)
                {
                    uint InstDbdefNo = IniFile.GetPrivateProfileInt("CDROMDEF", "InstDbdefNo" + i.ToString(), 0, DefFilePath_);
                    if (InstDbdefNo > 0)
                    {
                        InstDbdefNos.Add((int)InstDbdefNo);
                    }
                }
                foreach (int No in InstDbdefNos)
                {
                    IniFile.GetPrivateProfileString("DBDEF" + No.ToString(), "DbDir", "", buf, (uint)buf.Capacity, DefFilePath_);
                    Dbdirs.Add(buf.ToString());
                }
            }
            return Dbdirs;
        }

        /// <summary>
        /// InstData is read with 65535 as the default, so a missing key and an explicit 65535 are
        /// treated alike. In that case two hard-coded id/version pairs get 0 and every other
        /// package gets -1, which gives it no directories.
        /// </summary>
        private int getInstDataValue(string CdRomId_, string CdRomVer_, string DefFilePath_)
        {
            uint iDataValue = IniFile.GetPrivateProfileInt("CDROMDEF", "InstData", 65535, DefFilePath_);
            int iDataRet = (int)iDataValue;
            // Versions are compared at one decimal place by truncation, so "1.0" gives 10 and
            // "3.1" gives 31. double.Parse runs only after the id matches; it uses the current
            // culture and throws on a null or non-numeric version.
            if (iDataValue == 65535)
            {
                // 当該行が無かった場合の暫定ハードコーディング
                if ((CdRomId_ == "K_MATH1A" && (int)(double.Parse(CdRomVer_) * 10) == 10)
                    || (CdRomId_ == "K_MATH2B" && (int)(double.Parse(CdRomVer_) * 10) == 31))
                {
                    iDataRet = 0;
                }
                else
                {
                    iDataRet = -1;
                }
            }
            return iDataRet;
        }

        /// <summary>
        /// Marks only the first entry whose CdRomId matches and whose version matches at two
        /// decimals after truncation ("2.10" and "2.1" both give 210), then stops scanning. Entries
        /// with one of the six listed NeoIds get nothing more. Entries that are not a
        /// subject-unified edition (-2, which includes a NeoId that does not parse) trigger
        /// directory matching; unified editions mark their earlier packages.
        /// </summary>
        public void SetInstalledStatus(CdRomDefSectionInfo SectionInfo)
        {
            for (int i = 0; i < this.AllCdRomInfo.Count; i++)
            {
                // The versions are parsed only once the ids are equal; a null or non-numeric
                // CdRomVer on either side then throws out of this method, so the pair check at the
                // end does not run.
                if (SectionInfo.CdRomId == this.AllCdRomInfo[i].CdRomId
                 && (int)(double.Parse(SectionInfo.CdRomVer) * 100) == (int)(double.Parse(this.AllCdRomInfo[i].CdRomVer) * 100))
                {
                    // Copy, change, write back: a field of a value-type list element cannot be
                    // assigned through the indexer.
                    CdRomDefInfo Info = this.AllCdRomInfo[i];
                    Info.bInstalled = true;
                    this.AllCdRomInfo[i] = Info;
                    if (this.AllCdRomInfo[i].NeoId == "134"
                    || this.AllCdRomInfo[i].NeoId == "135"
                    || this.AllCdRomInfo[i].NeoId == "341"
                    || this.AllCdRomInfo[i].NeoId == "342"
                    || this.AllCdRomInfo[i].NeoId == "441"
                    || this.AllCdRomInfo[i].NeoId == "442"
                    )
                    {
                        break;
                    }
                    if (GetSubjectUnifiedEdition(this.AllCdRomInfo[i].NeoId, this.AllCdRomInfo[i].NeoGroupId) == -2)
                    {
                        this.setInstalledStatusComparingDbCtrl(SectionInfo.DbCtrlLower);
                        break;
                    }
                    setInstalledStatusBeforeLastYear(this.AllCdRomInfo[i].NeoId, this.AllCdRomInfo[i].NeoGroupId);
                    break;
                }
            }
            // Runs after all marking above, so an older package marked by any rule is still
            // cleared when its newer pair is also marked; it runs even when no entry matched.
            setInstalledOffIrreconcilablePackage();
        }

        /// <summary>新旧両方のパッケージがインストール済みなら旧パッケージを未インストール扱いにする</summary>
        private void setInstalledOffIrreconcilablePackage()
        {
            string[] Irreconcilable = { "K_MATH1A:97:98", "M_M1AB03:03:04", "M_M1AC03:03:04", "M_JM123:08:10", "K_PHYS1B:98:00", "K_CHEM1B:98:00" };
            int PackageCount = Irreconcilable.Length;
            Installed2Packages[] Packs = new Installed2Packages[PackageCount];
            for (int i = 0; i < PackageCount; i++)
            {
                string[] Field = Irreconcilable[i].Split(':');
                Packs[i].CdRomId = Field[0];
                Packs[i].OldPack.index = 0;
                Packs[i].OldPack.Year = Field[1];
                Packs[i].OldPack.bInstalled = false;
                Packs[i].NewPack.index = 0;
                Packs[i].NewPack.Year = Field[2];
                Packs[i].NewPack.bInstalled = false;
            }
            // When several records share an id and a year, the last one in the list sets
            // bInstalled and index. The index fields start at 0 but are read only when both flags
            // are true, which means both were set here.
            for (int i = 0; i < AllCdRomInfo.Count; i++)
            {
                CdRomDefInfo Pack = AllCdRomInfo[i];
                for (int j = 0; j < PackageCount; j++)
                {
                    if (Pack.CdRomId == Packs[j].CdRomId)
                    {
                        if (Pack.Nendo == Packs[j].OldPack.Year)
                        {
                            Packs[j].OldPack.bInstalled = Pack.bInstalled;
                            Packs[j].OldPack.index = i;
                        }
                        else if (Pack.Nendo == Packs[j].NewPack.Year)
                        {
                            Packs[j].NewPack.bInstalled = Pack.bInstalled;
                            Packs[j].NewPack.index = i;
                        }
                    }
                }
            }
            for (int i = 0; i < PackageCount; i++)
            {
                if (Packs[i].OldPack.bInstalled == true && Packs[i].NewPack.bInstalled == true)
                {
                    CdRomDefInfo Info = this.AllCdRomInfo[Packs[i].OldPack.index];
                    Info.bInstalled = false;
                    this.AllCdRomInfo[Packs[i].OldPack.index] = Info;
                }
            }
        }

        /// <summary>
        /// Marks every entry, not just one, whose DbDir names all appear in DbCtrlLowers, using
        /// case-sensitive equality. It only sets flags and never clears them. An empty DbCtrlLowers
        /// does nothing, while an entry with an empty DbDir list is marked, because zero found
        /// equals zero required. DbDir must be non-null for every entry.
        /// </summary>
        private void setInstalledStatusComparingDbCtrl(List<string> DbCtrlLowers)
        {
            if (DbCtrlLowers.Count == 0) { return; }
            for (int i = 0; i < AllCdRomInfo.Count; i++)
            {
                // Counting stops at the first missing name. DbDir [A, B] against [B, A, C] counts
                // 2 of 2 and is marked; [A, D] stops at 1 and is not.
                int CntFoundDir = 0;
                for (int j = 0; j < AllCdRomInfo[i].DbDir.Count; j++)
                {
                    if (!DbCtrlLowers.Contains(AllCdRomInfo[i].DbDir[j]))
                    {
                        break;
                    }
                    CntFoundDir++;
                }
                if (CntFoundDir == AllCdRomInfo[i].DbDir.Count)
                {
                    CdRomDefInfo Info = AllCdRomInfo[i];
                    Info.bInstalled = true;
                    AllCdRomInfo[i] = Info;
                }
            }
        }

        /// <summary>XMLから全パッケージの情報を読み込む</summary>
        public void SetAllCdRomDefInfoFromXml(string XmlPath)
        {
            // Appends one record for each element named package that has attributes, at any depth.
            // The list is not cleared first, so a second call adds duplicates. A missing attribute
            // becomes null.
            XmlReaderSettings xmlSettings = new XmlReaderSettings();
            xmlSettings.IgnoreWhitespace = true;
            xmlSettings.IgnoreComments = true;
            using (XmlReader xr = XmlReader.Create(XmlPath, xmlSettings))
            {
                // Declared once; Add stores a copy, and every field except bInstalled is
                // reassigned for each package, so no values carry over. bInstalled stays false for
                // all records read here.
                CdRomDefInfo Info = new CdRomDefInfo();
                while (xr.Read())
                {
                    XmlNodeType nodeType = xr.MoveToContent();
                    if (nodeType == XmlNodeType.Element)
                    {
                        if (xr.HasAttributes && xr.LocalName == "package")
                        {
                            Info.NeoId = xr.GetAttribute("Id");
                            Info.NeoGroupId = xr.GetAttribute("GroupId");
                            Info.ItemNo = xr.GetAttribute("ItemNo");
                            Info.CdRomId = xr.GetAttribute("CdRomId");
                            Info.CdRomName = xr.GetAttribute("CdRomName");
                            Info.CdRomVer = xr.GetAttribute("CdRomVer");
                            Info.MasterName = xr.GetAttribute("MasterName");
                            Info.GroupNo = xr.GetAttribute("GroupNo");
                            Info.Nendo = xr.GetAttribute("Nendo");
                            Info.DbDir = getDbDirFromAttribute(xr.GetAttribute("DbDir"));
                            Info.CdRomDefPath = xr.GetAttribute("CdRomDefPath");
                            this.AllCdRomInfo.Add(Info);
                        }
                    }
                }
                xr.Close();
            }
        }

        /// <summary>ライセンス管理XMLからインストール情報を構築する場合の処理</summary>
        private List<string> getDbDirFromAttribute(string DbDirChain)
        {
            // "DIR1:DIR2" gives [DIR1, DIR2], a null attribute gives an empty list, and an empty
            // string gives one empty entry.
            List<string> Dbdirs = new List<string>();
            if (DbDirChain != null)
            {
                string[] Fields = DbDirChain.Split(':');
                foreach( string field in Fields )
                {
                    Dbdirs.Add(field);
                }
            }
            return Dbdirs;
        }

        /// <summary>数学入試96ならtrueを返す</summary>
        /// <param name="CdRomDefPath">数学入試96のcdrom.defのフルパス</param>
        public bool IsCdRomJ96Math(string CdRomDefPath)
        {
            // db.def is expected beside the given file. The font check runs only when db.def
            // matches, because && short-circuits. A path with no directory part looks up db.def
            // relative to the current directory.
            string DefDir = Path.GetDirectoryName(CdRomDefPath);
            string DbDefPath = Path.Combine(DefDir ?? "", "db.def");
            return IsDbDefOfJ96Math(DbDefPath) && IsTtfFilesOfJ96Math(DefDir);
        }
        
        /// <summary>数学入試96のdb.defかどうか</summary>
        /// <param name="DbDefPath">db.defへのフルパス</param>
        private bool IsDbDefOfJ96Math(string DbDefPath)
        {
            // True only when DBDEF/DbPath and DBDEF/DbName1 both equal the expected strings
            // exactly; a missing file or key gives false.
            bool retVal = false;
            if (File.Exists(DbDefPath))
            {
                string DbDir = "";
                string DbTitle = "";
                StringBuilder buf = new StringBuilder(1024);
                IniFile.GetPrivateProfileString("DBDEF", "DbPath", "", buf, (uint)buf.Capacity, DbDefPath);
                DbDir = buf.ToString();
                IniFile.GetPrivateProfileString("DBDEF", "DbName1", "", buf, (uint)buf.Capacity, DbDefPath);
                DbTitle = buf.ToString();
                if (DbDir == "\\96MATH" && DbTitle == "数学入試'96")
                {
                    retVal = true;
                }
            }
            return retVal;
        }
        
        /// <summary>数学入試96のフォルダかどうか</summary>
        /// <param name="FolderPath">数学入試96のcdrom.defのフォルダ</param>
        private bool IsTtfFilesOfJ96Math(string FolderPath)
        {
            // Requires exactly six top-level .ttf files whose names match the six listed ones
            // regardless of case and order. Both lists are lowercased, sorted and compared
            // position by position, so an extra or a missing font fails. A folder that does not
            // exist throws.
            bool retVal = false;
            int cnt;
            string[] Files = Directory.GetFiles(FolderPath, "*.ttf", SearchOption.TopDirectoryOnly);
            string[] Master96ttfs = { "DORLANIA_GR.TTF", "DORLANIA_K1.TTF", "DORLANIA_R.TTF", "DORLANIA_GI.TTF", "DORLANIA_I.TTF", "DORLANIA_K2.TTF" };
            if (Files.Length == Master96ttfs.Length)
            {
                List<string> ttf2Names = new List<string>();
                List<string> ttf3Names = new List<string>();
                for (cnt = 0; cnt < Files.Length; cnt++)
                {
                    ttf2Names.Add(Path.GetFileName(Files[cnt]).ToLower());
                    ttf3Names.Add(Master96ttfs[cnt].ToLower());
                }
                ttf2Names.Sort();
                ttf3Names.Sort();
                retVal = true;
                for (cnt = 0; cnt < ttf2Names.Count; cnt++)
                {
                    if (ttf2Names[cnt] != ttf3Names[cnt])
                    {
                        retVal = false;
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>教科統一版ならその番号を返す、違うなら-2</summary>
        private int GetSubjectUnifiedEdition(string NeoId, string NeoGroupId)
        {
            // Returns 1, 2 or 3 when NeoId lies in 321–329, 421–429 or 501–508 and NeoGroupId
            // equals "2500", "5500" or "7500" respectively. Any other case gives -2, including a
            // null or non-numeric NeoId, where int.Parse throws and the catch applies. Example:
            // NeoId "325" with group "2500" gives 1, and with group "5500" gives -2.
            int retval = -2;
            try
            {
                int iNeoId = int.Parse(NeoId);
                int iMathNeoIdMin = int.Parse("321");
                int iMathNeoIdMax = int.Parse("329");
                int iPhysNeoIdMin = int.Parse("421");
                int iPhysNeoIdMax = int.Parse("429");
                int iIkaNeoIdMin = int.Parse("501");
                int iIkaNeoIdMax = int.Parse("508");

                if (iMathNeoIdMin <= iNeoId && iNeoId <= iMathNeoIdMax && "2500" == NeoGroupId)
                {   //数学教科統一版 321～329,"2500"
                    retval = 1;
                }
                else if (iPhysNeoIdMin <= iNeoId && iNeoId <= iPhysNeoIdMax && "5500" == NeoGroupId)
                {   //物理教科統一版 421～429,"5500"
                    retval = 2;
                }
                else if (iIkaNeoIdMin <= iNeoId && iNeoId <= iIkaNeoIdMax && "7500" == NeoGroupId)
                {   //医科教科統一版 501～508,"7500"
                    retval = 3;
                }
                else
                {   //それ以外
                    retval = -2;
                }
            }
            catch
            {
                retval = -2;
            }
            return retval;
        }

        /// <summary>教科統一版なら従来パッケージのステータスをインストール済とみなす</summary>
        private void setInstalledStatusBeforeLastYear(string NeoId, string GroupId)
        {
            // For a unified edition, marks every entry in the same NeoGroupId whose NeoId is at
            // least the first id of that range and below the current one. Example: NeoId "325" in
            // group "2500" marks entries 321–324 of that group, but not 325 itself. Non-unified
            // input leaves FirstIkaMathNeoId at -1, so nothing happens.
            int FirstIkaMathNeoId = -1;
            int iNeoId = -1;
            int iIkaId = GetSubjectUnifiedEdition(NeoId, GroupId);
            try
            {
                switch (iIkaId)
                {
                    case 1: //数学教科統一版とみなす
                        FirstIkaMathNeoId = int.Parse("321");
                        break;
                    case 2: //物理教科統一版とみなす
                        FirstIkaMathNeoId = int.Parse("421");
                        break;
                    case 3: //医科教科統一版とみなす
                        FirstIkaMathNeoId = int.Parse("501");
                        break;
                    default:
                        break;
                }
                if (FirstIkaMathNeoId > 0)
                {   //教科統一版ならば以前のパッケージのステータスをチェックする
                    iNeoId = int.Parse(NeoId);
                    for (int i = 0; i < AllCdRomInfo.Count; i++)
                    {   //教科統一版が出たのなら教科統一版のIDレンジ＜従来版のIDレンジ
                        // An entry whose NeoId does not parse throws and ends the loop. Entries
                        // marked before it stay marked, and the entries after it are not checked.
                        int BeforeIkaId = int.Parse(AllCdRomInfo[i].NeoId);
                        if (FirstIkaMathNeoId <= BeforeIkaId && BeforeIkaId < iNeoId
                            && AllCdRomInfo[i].NeoGroupId == GroupId)
                        {
                            CdRomDefInfo Info = this.AllCdRomInfo[i];
                            Info.bInstalled = true;
                            this.AllCdRomInfo[i] = Info;
                        }
                    }
                }
            }
            catch
            {
                //数値変換などの検査でエラーが出た場合は以前のパッケージはデータに無いとみなす
            }
        }   //private void setInstalledStatusBeforeLastYear(string NeoId, string GroupId)
    }
}
