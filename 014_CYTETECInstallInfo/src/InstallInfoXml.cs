/*
 * Reads and writes the install-status XML files that tie old CD-ROM media to package Ids, and
 * passes license work on to LicenseXml. OutputXmlReadingIniAndOldIdXml builds an old-status file
 * from the CYTETEC2 INI and old_cytetec_id.xml; UpdateInstallStatus and
 * MatchInstallFlagBetweenDorlaniaAndPriberen only ever raise flags in package files to "true" and
 * never clear them. Media checks go from cdrom.def to CdRomId and CdRomVer, then to the first
 * matching entry in old_cytetec_id.xml, then to an optional DbDir-based refinement. Nothing is
 * cached: each call re-reads the files it needs, and the two instance methods use no fields, so
 * any new InstallInfoXml works.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;

namespace CYTETECInstallInfo
{
    /// <summary>
    /// インストール情報(inst_package.xml、old_cytetec_id.xml、license.xml、cdrom.def、dvd_id.xml、
    /// CYTETEC2のINI)を読み書きする窓口クラス
    /// </summary>
    public class InstallInfoXml
    {
        // 数学入試96(cdrom.defの無いCD-ROM)のID
        private const string J96MathId = "113";
        // inst_package.xmlのインストールフラグ(exe種別ごと)
        private static readonly string[] InstallFlags = { "print", "presen", "asoldprint" };
        // 旧CYTETEC2でインストール済みのパッケージに立てるフラグ
        private const string OldInstallFlag = "asoldprint";

        /// <summary>旧CYTETEC2のINIとold_cytetec_id.xmlから、旧インストール状況のXMLを書き出す</summary>
        public static void OutputXmlReadingIniAndOldIdXml(string IniPath, string OldIdXmlPath, string OutputXmlPath)
        {
            Cytetec2Ini cytetecIni = new Cytetec2Ini();
            cytetecIni.SetCytetecIniInfo(IniPath);
            CdRomDef cdRomDef = new CdRomDef();
            cdRomDef.SetAllCdRomDefInfoFromXml(OldIdXmlPath);
            // All INI sections are applied to cdRomDef before the writer opens, so the loop below
            // only reads finished entries from AllCdRomInfo.
            foreach (CdRomDefSectionInfo section in cytetecIni.AllCdRomDefSectionInfo)
            {
                cdRomDef.SetInstalledStatus(section);
            }

            // Tab indentation puts each package element on its own line under the single packages
            // root.
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;
            xmlSettings.IndentChars = "\t";
            using (XmlWriter xw = XmlWriter.Create(OutputXmlPath, xmlSettings))
            {
                xw.WriteStartElement("packages");
                foreach (CdRomDefInfo Info in cdRomDef.AllCdRomInfo)
                {
                    xw.WriteStartElement("package");
                    // Each field goes through writeAttribute, so a null field leaves its attribute
                    // out instead of writing it empty.
                    writeAttribute(xw, "Id", Info.NeoId);
                    writeAttribute(xw, "GroupId", Info.NeoGroupId);
                    writeAttribute(xw, "ItemNo", Info.ItemNo);
                    writeAttribute(xw, "CdRomId", Info.CdRomId);
                    writeAttribute(xw, "CdRomName", Info.CdRomName);
                    writeAttribute(xw, "CdRomVer", Info.CdRomVer);
                    writeAttribute(xw, "MasterName", Info.MasterName);
                    writeAttribute(xw, "GroupNo", Info.GroupNo);
                    writeAttribute(xw, "Nendo", Info.Nendo);
                    // An empty list writes no DbDir attribute; a list such as ["db1", "db2"] is
                    // written as DbDir="db1:db2".
                    if (Info.DbDir.Count > 0)
                    {
                        writeAttribute(xw, "DbDir", string.Join(":", Info.DbDir));
                    }
                    writeAttribute(xw, "CdRomDefPath", Info.CdRomDefPath);
                    // Unlike the fields above, this flag is written for every entry, as "true" or
                    // "false", under the name asoldprint that the other methods read.
                    writeAttribute(xw, OldInstallFlag, Info.bInstalled ? "true" : "false");
                    xw.WriteEndElement();
                }
                xw.WriteEndElement();
                xw.Flush();
                xw.Close();
            }
        }

        private static void writeAttribute(XmlWriter xw, string Name, string Value)
        {
            if (Value != null)
            {
                xw.WriteAttributeString(Name, Value);
            }
        }

        /// <summary>旧XMLでインストール済みのフラグを、同じIdのパッケージの新XMLへ引き継ぐ</summary>
        public static void UpdateInstallStatus(string OldXmlPath, string NewXmlPath)
        {
            XmlDocument oldDoc = loadXml(OldXmlPath);
            XmlDocument newDoc = loadXml(NewXmlPath);
            // Old packages are copied into a list once so each new package can be looked up with
            // FirstOrDefault; with duplicate Ids the first old package in document order wins.
            List<XmlElement> oldPackages = oldDoc.GetElementsByTagName("package").Cast<XmlElement>().ToList();
            bool saveChanges = false;
            foreach (XmlElement newPackage in newDoc.GetElementsByTagName("package"))
            {
                XmlElement oldPackage = oldPackages.FirstOrDefault(p => p.GetAttribute("Id") == newPackage.GetAttribute("Id"));
                if (oldPackage == null)
                {
                    continue;
                }
                // Flags only move to true: old print="true" with new print="false" sets the new
                // print to true, while old presen="false" never clears a new presen="true".
                foreach (string flag in InstallFlags)
                {
                    if (oldPackage.GetAttribute(flag) == "true" && newPackage.GetAttribute(flag) != "true")
                    {
                        newPackage.SetAttribute(flag, "true");
                        saveChanges = true;
                    }
                }
            }
            // The file is rewritten only when a flag changed, so a run with nothing to carry over
            // leaves the new XML untouched.
            if (saveChanges)
            {
                saveXml(newDoc, NewXmlPath);
            }
        }

        /// <summary>パッケージリストで、ライセンスキーのあるIdのうち旧版としてインストール済みのものを印刷のインストール済みに揃える</summary>
        public static void MatchInstallFlagBetweenDorlaniaAndPriberen(string[] LicKeys, string DorlaniaXmlPath)
        {
            XmlDocument doc = loadXml(DorlaniaXmlPath);
            bool saveChanges = false;
            foreach (XmlElement package in doc.GetElementsByTagName("package"))
            {
                // Example: with LicKeys {"A"}, a package Id="A" with asoldprint="true" and no
                // print="true" gets print="true"; the same package with Id="B" is left as is. Id
                // matching is exact and case-sensitive.
                if (LicKeys.Contains(package.GetAttribute("Id"))
                    && package.GetAttribute(OldInstallFlag) == "true" && package.GetAttribute("print") != "true")
                {
                    package.SetAttribute("print", "true");
                    saveChanges = true;
                }
            }
            if (saveChanges)
            {
                saveXml(doc, DorlaniaXmlPath);
            }
        }

        private static XmlDocument loadXml(string XmlPath)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, the loader does not fetch external DTDs or entities named by the
            // document.
            doc.XmlResolver = null;
            doc.Load(XmlPath);
            return doc;
        }

        private static void saveXml(XmlDocument doc, string XmlPath)
        {
            XmlTextWriter writer = new XmlTextWriter(XmlPath, System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            // WriteContentTo writes the document's children, including any XML declaration it was
            // loaded with, and the writer lays the elements out indented.
            doc.WriteContentTo(writer);
            writer.Close();
        }

        /// <summary>挿入されたCD-ROMが指定のIdのものならtrue</summary>
        public static bool IsValidInsertedCdRom(string Id, string CdRomDefPath, string OldCytetecIdXmlPath)
        {
            // bConvert is true, so a disc shared by several packages is compared by its
            // DbDir-refined Id.
            string mediaId = GetIdFromMedia(CdRomDefPath, OldCytetecIdXmlPath, true);
            // The null check keeps a null Id from matching an unreadable disc, since null == null
            // would otherwise be true.
            return mediaId != null && mediaId == Id;
        }

        /// <summary>挿入されたDVD-ROMのdvd_id.xmlのIdが指定のIdのいずれかならtrue</summary>
        public static bool IsValidInsertedDvdRom(string[] DvdIds, string DvdIdXmlPath)
        {
            // A missing file, or one not ending in .xml, is rejected before DvdIdXml reads it.
            if (!IsFileWithValidExtensionExist(DvdIdXmlPath, ".xml"))
            {
                return false;
            }
            string neoId = new DvdIdXml().GetAttributeFromXml(DvdIdXmlPath, "Id");
            return !string.IsNullOrEmpty(neoId) && DvdIds.Contains(neoId);
        }

        /// <summary>CD-ROMのcdrom.defからパッケージIdを得る。判別できなければnull</summary>
        /// <param name="bConvert">trueならConvertIdDorlaniaToPriberenを通したIdを返す</param>
        public static string GetIdFromMedia(string CdRomDefPath, string OldCytetecIdXmlPath, bool bConvert)
        {
            CdRomDef cdRomDef = new CdRomDef();
            // Without a .def file only the test for the math exam disc is tried, and it returns
            // J96MathId whatever bConvert is, since there is no cdrom.def to refine with.
            if (!IsFileWithValidExtensionExist(CdRomDefPath, ".def"))
            {
                // cdrom.defの無い数学入試96
                return cdRomDef.IsCdRomJ96Math(CdRomDefPath) ? J96MathId : null;
            }
            InstallInfoXml installInfoXml = new InstallInfoXml();
            // The disc's CdRomId and CdRomVer select the first matching entry in
            // old_cytetec_id.xml; null comes back when none matches or that file is missing.
            CdRomDefInfo info = cdRomDef.GetCdRomDefInfo(CdRomDefPath);
            string Id = installInfoXml.GetOldCytetecId(info.CdRomId, info.CdRomVer, OldCytetecIdXmlPath);
            if (bConvert)
            {
                // Conversion returns a null Id unchanged, so an unknown disc still yields null.
                Id = installInfoXml.ConvertIdDorlaniaToPriberen(Id, OldCytetecIdXmlPath, CdRomDefPath);
            }
            return Id;
        }

        /// <summary>old_cytetec_id.xmlでCdRomIdとCdRomVerが一致する最初のパッケージのId。無ければnull</summary>
        public string GetOldCytetecId(string CdRomId, string CdRomVer, string OldCytetecIdXmlPath)
        {
            if (!IsFileWithValidExtensionExist(OldCytetecIdXmlPath, ".xml"))
            {
                return null;
            }
            CdRomDef cdRomDef = new CdRomDef();
            cdRomDef.SetAllCdRomDefInfoFromXml(OldCytetecIdXmlPath);
            // Entries are checked in file order and the first with both CdRomId and CdRomVer equal
            // wins, so later entries for the same disc are reachable only through
            // ConvertIdDorlaniaToPriberen.
            foreach (CdRomDefInfo info in cdRomDef.AllCdRomInfo)
            {
                if (info.CdRomId == CdRomId && info.CdRomVer == CdRomVer)
                {
                    return info.NeoId;
                }
            }
            return null;
        }

        /// <summary>
        /// 同じCD-ROM(CdRomIdとCdRomVer)のパッケージが複数あるときは、cdrom.defのDB構成(DbDir)が
        /// 一致するパッケージのIdにする。一致が無ければIdのまま
        /// </summary>
        public string ConvertIdDorlaniaToPriberen(string Id, string OldCytetecIdXmlPath, string CdRomDefPath)
        {
            // A null Id or an absent XML gives back Id unchanged, so this can follow
            // GetOldCytetecId without a check in between.
            if (Id == null || !IsFileWithValidExtensionExist(OldCytetecIdXmlPath, ".xml"))
            {
                return Id;
            }
            CdRomDef cdRomDef = new CdRomDef();
            CdRomDefInfo media = cdRomDef.GetCdRomDefInfo(CdRomDefPath);
            // A disc without DbDir entries cannot tell same-disc packages apart, so the Id found
            // by CdRomId and CdRomVer stands.
            if (media.DbDir == null || media.DbDir.Count == 0)
            {
                return Id;
            }
            cdRomDef.SetAllCdRomDefInfoFromXml(OldCytetecIdXmlPath);
            foreach (CdRomDefInfo info in cdRomDef.AllCdRomInfo)
            {
                // SequenceEqual needs the same directories in the same order. Example: entries X
                // (DbDir [db1]) and Y (DbDir [db1, db2]) share CdRomId and CdRomVer;
                // GetOldCytetecId yields X, but a disc listing db1 then db2 converts to Y, and one
                // listing db2 then db1 stays X.
                if (info.CdRomId == media.CdRomId && info.CdRomVer == media.CdRomVer && info.DbDir.SequenceEqual(media.DbDir))
                {
                    return info.NeoId;
                }
            }
            return Id;
        }

        /// <summary>
        /// パッケージのシリアルタイプ(1～4は旧CYTETECのパッケージ)。パッケージとタイプの対応を
        /// 持たないので、旧パッケージとしない0(ライセンス無し)を返す。
        /// </summary>
        public static int GetSerialNumberType(string FtId, string InstPackageXmlPath, string OldCytetecIdXmlPath)
        {
            // Both EditLicenseXmlInstalling overloads store this value as the third field of each
            // license record, so every record gets 0 there; none of the three parameters is read.
            return 0;
        }

        /// <summary>
        /// シリアル番号がパッケージに有効か。シリアルの符号化の規則を持たないので、常に無効(false)。
        /// </summary>
        public static bool IsValidSerialNumber(string FtId, string InstPackageXmlPath, string OldCytetecIdXmlPath, string SerialNumber, int SerialType)
        {
            return false;
        }

        /// <summary>過去の版のシリアルでありうるか。規則を持たないので常にfalse。</summary>
        public static bool CouldBePastSerialNumber(string FtId, string SerialNumber, string OldCytetecIdXmlPath)
        {
            return false;
        }

        /// <summary>過去のシリアルが属する過去の版のId。規則を持たないので常にnull(該当無し)。</summary>
        public static string GetPassedReleaseId(string Id, string TargetSerialNumber, string PastSerialNumber, string OldCytetecIdXmlPath)
        {
            return null;
        }

        /// <summary>
        /// シリアルのライセンス数(0は無制限、負はライセンス無し)。シリアルがライセンス数を表す規則を
        /// 持たないので、常に-1(ライセンス無し)。
        /// </summary>
        public static int GetLicenseCountFromSerialNumber(string SerialNumber)
        {
            return -1;
        }

        /// <summary>シリアルの有効期限の年。規則を持たないので0(読めない)。ライセンス数が先に拒む。</summary>
        public static int GetExpiringYearFromSerialNumber(string SerialNumber)
        {
            return 0;
        }

        /// <summary>シリアルの有効期限の月。規則を持たないので0(読めない)。ライセンス数が先に拒む。</summary>
        public static int GetExpiringMonthFromSerialNumber(string SerialNumber)
        {
            return 0;
        }

        /// <summary>"パッケージID,シリアル"の組をライセンス管理XMLへ記録する</summary>
        /// <param name="IsExeAdded">この値は使わない</param>
        public static void EditLicenseXmlInstalling(string[] FtIdLics, string NewCytetecXmlPath, string OldCytetecXmlPath, string LicensePath, bool IsExeAdded)
        {
            List<string> serials = new List<string>();
            foreach (string FtIdLic in FtIdLics)
            {
                // Only entries that split into exactly two fields are kept: "A,1234" becomes
                // "A,1234,0", while "A" or a serial with a comma such as "A,12,34" is skipped
                // without notice.
                string[] Fields = FtIdLic.Split(',');
                if (Fields.Length != 2)
                {
                    continue;
                }
                serials.Add(string.Format("{0},{1},{2}", Fields[0], Fields[1], GetSerialNumberType(Fields[0], NewCytetecXmlPath, OldCytetecXmlPath)));
            }
            // The list is handed over even when empty, for example when every entry was skipped.
            new LicenseXml().WriteSerialNumberInXml(serials, LicensePath);
        }

        /// <summary>パッケージIDごとに、一時XML(TempSerialXml)のシリアルをライセンス管理XMLへ記録する</summary>
        /// <param name="IsExeAdded">この値は使わない</param>
        /// <param name="OldIniPath">ネットワークインストールかを見るCYTETEC2のINI</param>
        public static void EditLicenseXmlInstalling(string[] FtIds, bool IsExeAdded, string OldIniPath, string NewCytetecXmlPath, string OldCytetecXmlPath, string LicensePath)
        {
            List<string> serials = new List<string>();
            // Each Id becomes a record with an empty serial field, e.g. "A" gives "A,,0".
            foreach (string FtId in FtIds)
            {
                // シリアルを空にすると、WriteSerialNumberInXmlが一時XMLから取得する
                serials.Add(string.Format("{0},,{1}", FtId, GetSerialNumberType(FtId, NewCytetecXmlPath, OldCytetecXmlPath)));
            }
            // The third argument is true only when DummyCytetec2Ini.IsNetworkInstall reports false
            // for the INI.
            new LicenseXml().WriteSerialNumberInXml(serials, LicensePath, !DummyCytetec2Ini.IsNetworkInstall(OldIniPath));
        }

        /// <summary>アンインストールするパッケージのシリアル情報をライセンス管理XMLから削除する</summary>
        /// <param name="InstPackageXmlPath">この値は使わない</param>
        public static void EditLicenseXmlUninstalling(string[] FtIds, string InstPackageXmlPath, string LicensePath)
        {
            // Without an existing .xml license file there is nothing to erase, so the call returns
            // quietly.
            if (IsFileWithValidExtensionExist(LicensePath, ".xml"))
            {
                new LicenseXml().EraseIdsInXml(FtIds, LicensePath);
            }
        }

        /// <summary>シリアル番号を暗号化する</summary>
        public static string GetEncryptSerialNumber(string SerialNumber)
        {
            // This and GetDecryptSerialNumber each create a fresh LicenseXml per call and keep
            // nothing between calls.
            return new LicenseXml().EncryptString(SerialNumber);
        }

        /// <summary>シリアル番号を復号する。失敗時はnull</summary>
        public static string GetDecryptSerialNumber(string EncryptedSerialNumber)
        {
            return new LicenseXml().DecryptString(EncryptedSerialNumber);
        }

        /// <summary>ファイルが存在し、拡張子が指定のもの(大文字小文字は区別しない)ならtrue</summary>
        public static bool IsFileWithValidExtensionExist(string FilePath, string Extension)
        {
            // Extension must include the dot and is matched ignoring case: "D:\cdrom.DEF" with
            // ".def" is true, while "D:\cdrom" or a missing file is false.
            return File.Exists(FilePath) && string.Equals(Path.GetExtension(FilePath), Extension, StringComparison.OrdinalIgnoreCase);
        }
    }
}
