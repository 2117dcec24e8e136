/*
 * Runs an interactive console menu that tries out the install-info helpers against files placed
 * next to the executable. TestMain reads one key per round and dispatches to one of three test
 * methods until 0 is pressed. The media test builds paths on a chosen drive and resolves a product
 * Id through GetId. It then looks up that Id's attributes in inst_package.xml through
 * GetAttributeCorrespondingId and asks for a serial number. The other two tests only check that
 * their input files exist and then hand the paths to static InstallInfoXml methods.
 */
using System;
using System.Linq;
using System.Xml;

namespace CYTETECInstallInfo
{
    internal class TestFunctions
    {
        /// <summary>
        /// Loops until the 0 key clears BoolForReturn; every other key, including the specially
        /// named ones, only prints a hint and shows the menu again.
        /// </summary>
        public static void TestMain()
        {
            var testFunc = new TestFunctions();

            var kKey = new ConsoleKeyInfo();
            Boolean BoolForReturn = true;

            while (BoolForReturn)
            {
                Console.WriteLine("テスト選択");
                Console.WriteLine("1 --- CD-ROMまたはDVD-ROMを挿入して、商品番号及びシリアルナンバーを確認");
                Console.WriteLine("2 --- cytetec2.iniからインストール情報を抜き出し、xmlファイルで書き出す");
                Console.WriteLine("3 --- 片方のxmlからもう片方のxmlに、インストールフラグを引き継ぐ");
                Console.WriteLine("0 --- テストexe終了");
                Console.WriteLine("");

                // ReadKey echoes the pressed character, so the following WriteLine moves output to
                // a fresh line.
                kKey = Console.ReadKey();
                Console.WriteLine("");

                // Matching is on ConsoleKey, so only the top-row digit keys D0 to D3 are menu
                // choices; numeric keypad keys are different ConsoleKey values and fall to the
                // default branch.
                switch (kKey.Key)
                {
                    case ConsoleKey.D1:
                        // テストメニュー 1 の処理
                        testFunc.InsertMediaInDriveTest();
                        break;

                    case ConsoleKey.D2:
                        // テストメニュー 2 の処理
                        testFunc.GetCytetecInstallInfoTest();
                        break;

                    case ConsoleKey.D3:
                        // テストメニュー 3 の処理
                        testFunc.UpdateInstallStatusTest();
                        break;

                    case ConsoleKey.D0:
                        // テスト exeの終了
                        BoolForReturn = false;
                        break;

                    case ConsoleKey.Tab:
                        Console.WriteLine("Tabって…。指定されたキーから選択してください。");
                        break;

                    case ConsoleKey.Escape:
                        Console.WriteLine("exe終了は0でお願いします");
                        break;

                    case ConsoleKey.D4:
                    case ConsoleKey.D5:
                    case ConsoleKey.D6:
                    case ConsoleKey.D7:
                    case ConsoleKey.D8:
                    case ConsoleKey.D9:
                    case ConsoleKey.Enter:
                        Console.WriteLine("指定されたキーから選択してください。");
                        break;

                    case ConsoleKey.F1:
                    case ConsoleKey.F2:
                    case ConsoleKey.F3:
                    case ConsoleKey.F4:
                    case ConsoleKey.F5:
                    case ConsoleKey.F6:
                    case ConsoleKey.F7:
                    case ConsoleKey.F8:
                    case ConsoleKey.F9:
                    case ConsoleKey.F10:
                    case ConsoleKey.F11:
                    case ConsoleKey.F12:
                        Console.WriteLine("まさかのファンクションキーとかやめてください。指定されたキーから選択してください。");
                        break;

                    default:
                        Console.WriteLine("指定されたキーから選択してください。いろいろとちゃんとしてください。");
                        break;
                }

                Console.WriteLine("");
                Console.WriteLine("");

            }
        }

        /// <summary>
        /// Checks both lookup XML files first, because every later step reads them, then asks for a
        /// drive letter and repeats identify-and-validate rounds until q is pressed.
        /// </summary>
        public void InsertMediaInDriveTest()
        {
            var Key = new ConsoleKeyInfo();
            var testFunc = new TestFunctions();
            var xmlHandler = new InstallInfoXml();

            // Both media paths start with drive 'D', which is replaced once the user picks a
            // letter.
            string CdRomDefPath = @"D:\cdrom.def";
            string DvdIdXmlPath = @"D:\dvd_id.xml";

            Char DriveLetter = 'D';
            string InstPackageXmlPath = ".\\inst_package.xml";
            string OldCytetecIdXmlPath = ".\\old_cytetec_id.xml";

            string itemId = "";
            string itemNo = "";
            string itemName = "";

            if (!InstallInfoXml.IsFileWithValidExtensionExist(OldCytetecIdXmlPath, ".xml"))
            {
                System.Console.WriteLine("{0}が見つかりません。exeと同一のフォルダに置いてください。", System.IO.Path.GetFileName(OldCytetecIdXmlPath));
                return;
            }
            if (!InstallInfoXml.IsFileWithValidExtensionExist(InstPackageXmlPath, ".xml"))
            {
                System.Console.WriteLine("{0}が見つかりません。exeと同一のフォルダに置いてください。", System.IO.Path.GetFileName(InstPackageXmlPath));
                return;
            }

            System.Console.WriteLine("ドライブレターを入力してください。");
            Key = Console.ReadKey();
            System.Console.WriteLine("");
            
            // Only a letter is accepted; a digit or symbol ends the test without reading the
            // drive.
            if (!Char.IsLetter(Key.KeyChar))
            {
                System.Console.WriteLine("ドライブレターが不適切です。");
                return;
            }

            // Upper-cases the typed letter, so typing e gives 'E'.
            DriveLetter = String.Format("{0}", Char.ToUpper(Key.KeyChar)).ToArray()[0];

            // Substring(1) drops the leading drive character and keeps the rest, so with 'E' the
            // paths become E:\cdrom.def and E:\dvd_id.xml.
            CdRomDefPath = DriveLetter + CdRomDefPath.Substring(1);
            DvdIdXmlPath = DriveLetter + DvdIdXmlPath.Substring(1);

            while (true)
            {
                System.Console.WriteLine("{0}ドライブにCD-ROM or DVD-ROMを挿入し、Enter(qキー押下で終了)", DriveLetter);
                Key = System.Console.ReadKey();
                // q ends the test; any key other than Enter prompts again, which leaves time to
                // change discs.
                if (Key.Key == ConsoleKey.Q)
                {
                    return;
                }
                else if (Key.Key != ConsoleKey.Enter)
                {
                    System.Console.WriteLine("");
                    continue;
                }

                itemId = testFunc.GetId(CdRomDefPath, DvdIdXmlPath, OldCytetecIdXmlPath);
                // A null Id means the disc could not be identified, and the loop prompts again
                // instead of returning, so another disc can be tried.
                if (itemId == null)
                {
                    System.Console.WriteLine();
                    continue;
                }
                
                // ItemNo is required for the messages that follow; a missing package entry or
                // attribute gives null and skips this disc.
                itemNo   = testFunc.GetAttributeCorrespondingId(itemId, "ItemNo", InstPackageXmlPath);
                if (itemNo == null)
                {
                    System.Console.WriteLine("{0}の値が不明です。", "ItemNo");
                    continue;
                }
                
                // MasterName is not checked for null; a null value shows as empty text in the
                // formatted lines.
                itemName = testFunc.GetAttributeCorrespondingId(itemId, "MasterName", InstPackageXmlPath);

                System.Console.WriteLine("{0} : {1}", itemNo, itemName);
                System.Console.WriteLine("");
                System.Console.WriteLine("商品 {0} : {1} のシリアルナンバーを入力し、Enter (ハイフンはコロンで入力)。", itemNo, itemName);
                String SerialNumber = System.Console.ReadLine();

                // The validation result is printed as True or False, and nothing is kept between
                // rounds.
                bool returned = InstallInfoXml.IsValidSerialNumber(itemId, InstPackageXmlPath, OldCytetecIdXmlPath, SerialNumber, 0);
                System.Console.WriteLine(returned);
                System.Console.WriteLine("\n");
            }
        }

        /// <summary>
        /// Reads cytetec2.ini and old_cytetec_id.xml from the working folder and lets
        /// OutputXmlReadingIniAndOldIdXml write old_installed_info.xml; it stops with a message if
        /// either input is absent.
        /// </summary>
        public void GetCytetecInstallInfoTest()
        {
            string SrcPath;
            string OldCytetecIdXmlPath;
            string DstPath;

            var xmlHandler = new InstallInfoXml();

            SrcPath = ".\\cytetec2.ini";
            OldCytetecIdXmlPath = ".\\old_cytetec_id.xml";
            DstPath = ".\\old_installed_info.xml";

            if (!InstallInfoXml.IsFileWithValidExtensionExist(SrcPath, ".ini"))
            {
                System.Console.WriteLine("{0}が見つかりません。exeと同一のフォルダに置いてください。", System.IO.Path.GetFileName(SrcPath));
                return;
            }
            if (!InstallInfoXml.IsFileWithValidExtensionExist(OldCytetecIdXmlPath, ".xml"))
            {
                System.Console.WriteLine("{0}が見つかりません。exeと同一のフォルダに置いてください。", System.IO.Path.GetFileName(OldCytetecIdXmlPath));
                return;
            }

            InstallInfoXml.OutputXmlReadingIniAndOldIdXml(SrcPath, OldCytetecIdXmlPath, DstPath);
        }

        /// <summary>
        /// Passes prev_inst_package.xml as the source and inst_package.xml as the target to
        /// UpdateInstallStatus, but only after both files are found.
        /// </summary>
        public void UpdateInstallStatusTest()
        {
            string OldXmlPath;
            string NewXmlPath;
            
            var xmlHandler = new InstallInfoXml();

            OldXmlPath = ".\\prev_inst_package.xml";
            NewXmlPath = ".\\inst_package.xml";
            if (!InstallInfoXml.IsFileWithValidExtensionExist(OldXmlPath, ".xml"))
            {
                System.Console.WriteLine("{0}が見つかりません。exeと同一のフォルダに置いてください。", System.IO.Path.GetFileName(OldXmlPath));
                return;
            }

            if (!InstallInfoXml.IsFileWithValidExtensionExist(NewXmlPath, ".xml"))
            {
                System.Console.WriteLine("{0}が見つかりません。exeと同一のフォルダに置いてください。", System.IO.Path.GetFileName(NewXmlPath));
                return;
            }

            InstallInfoXml.UpdateInstallStatus(OldXmlPath, NewXmlPath);
        }

        // CdRomDefPath ： CD-ROM-Def ファイルへのパス。
        // DvdIdXmlPath ： DVD-ROM-ID(dvd_id.xml) ファイルへのパス。
        // OldCytetecIdXmlPath ： old_cytetec_id.xml ファイルへのパス。
        private string GetId(string CdRomDefPath, string DvdIdXmlPath, string OldCytetecIdXmlPath)
        {
            // Stays null unless one of the branches below resolves an Id, so callers treat null as
            // an unidentified disc.
            string Id = null;


            var andCdRomDef = new CdRomDef();
            var instXmlObj = new InstallInfoXml();

            // The DVD file is tried first: when dvd_id.xml exists, its Id is used and the CD-ROM
            // file is not consulted.
            if (InstallInfoXml.IsFileWithValidExtensionExist(DvdIdXmlPath, ".xml"))
            {
                var DvdIdXmlObj = new DvdIdXml();

                Id = DvdIdXmlObj.GetNeoId(DvdIdXmlPath);
            }
            else if (!InstallInfoXml.IsFileWithValidExtensionExist(CdRomDefPath, ".def"))
            {
                // When the .def file check fails, IsCdRomJ96Math decides whether the fixed Id
                // "113" is used; otherwise both paths are reported missing and null is returned.
                if (andCdRomDef.IsCdRomJ96Math(CdRomDefPath))
                { // J96 Math の確認。
                    Id = "113"; // Id : 113 に確定する。
                }
                else
                {
                    System.Console.WriteLine("{0} 及び {1} がどちらも見つかりません。", CdRomDefPath, DvdIdXmlPath);
                    return Id;
                }
            }
            else
            { // DVD ID の判別に失敗。→ CD-ROM ID の判別
                // With a .def file present, its CD-ROM Id and version are mapped through
                // old_cytetec_id.xml.
                CdRomDefInfo cdRomDefInfo = andCdRomDef.GetCdRomDefInfo(CdRomDefPath);

                Id = instXmlObj.GetOldCytetecId(cdRomDefInfo.CdRomId, cdRomDefInfo.CdRomVer, OldCytetecIdXmlPath);

                // That mapped Id is passed to ConvertIdDorlaniaToPriberen together with the same
                // XML and def paths, and its return value is the final Id.
                Id = instXmlObj.ConvertIdDorlaniaToPriberen(Id, OldCytetecIdXmlPath, CdRomDefPath);
            }

            return Id;
        }

        /// <summary>
        /// Streams the file with XmlReader and returns the named attribute of the first package
        /// element whose Id attribute equals Id; it returns null when no element matches or the
        /// match lacks that attribute.
        /// </summary>
        private string GetAttributeCorrespondingId(string Id, string StrAttribute, string OldCytetecIdXmlPath)
        {
            string Attribute = null;

            XmlReaderSettings xrset = new XmlReaderSettings();
            // Whitespace and comments are skipped, so MoveToContent lands directly on elements.
            xrset.IgnoreWhitespace = true;
            xrset.IgnoreComments = true;

            using (XmlReader xr = XmlReader.Create(OldCytetecIdXmlPath, xrset))
            {
                while (xr.Read())
                {
                    // Elements without attributes are passed over, since they cannot carry the Id
                    // being matched.
                    if ((xr.MoveToContent() == XmlNodeType.Element) && xr.HasAttributes && xr.LocalName == "package")
                    {
                        if (xr.GetAttribute("Id") == Id)
                        {
                            Attribute = xr.GetAttribute(StrAttribute);
                            // Stops at the first match, so a repeated Id later in the file is
                            // never read.
                            break;
                        }
                    }
                }
                xr.Close();
            }

            return Attribute;
        }

    }
}
