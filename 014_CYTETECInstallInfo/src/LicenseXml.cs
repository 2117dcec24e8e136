/*
 * Keeps a license XML file of packages and their serial numbers. WriteSerialNumberInXml creates
 * the file when needed and parses each "Id,serial,type" entry. It encrypts the serial and passes
 * it to addPackageElements, which loads, edits and rewrites the whole file for each serial.
 * EraseIdsInXml removes package elements by Id. Serials are encrypted with Rijndael, using a key
 * and IV both derived from a password and a fixed salt. The same serial therefore always encrypts
 * to the same text, which is what lets addPackageElements detect a serial that is already stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Security.Cryptography;

namespace CYTETECInstallInfo
{
    /// <summary>ライセンス管理XMLへ記録するユーティリティクラス</summary>
    class LicenseXml
    {
        /// <summary>
        /// Used for every serial written by WriteSerialNumberInXml and as the default for
        /// EncryptString and DecryptString. Changing it means stored number attributes no longer
        /// decrypt or match newly encrypted serials.
        /// </summary>
        private const string defaultPassword = "PLACEHOLDER_PASSWORD";

        /// <summary>アンロック用シリアルを記録する</summary>
        /// <param name="BeforeRandomSerials">ランダマイズしていないシリアル番号。形式は"パッケージID,ランダマイズしていない元のシリアル,シリアルタイプ"</param>
        /// <param name="XmlPath">ライセンス管理XMLのパス</param>
        /// <param name="bLocalInstall">ローカルインストールか否か。現状ネットワークライセンスは未対応なのでローカルインストールの場合のみtrueで。</param>
        /// <returns>常に0</returns>
        public int WriteSerialNumberInXml(List<string> BeforeRandomSerials, string XmlPath, bool bLocalInstall=true)
        {
            int RetVal = 0;
            bool bIgnoreInsertLicense = false;

            // 指定されたライセンス管理XMLが無ければ作る
            if (File.Exists(XmlPath) == false || Path.GetExtension(XmlPath).ToLower() != ".xml")
            {
                XmlWriterSettings xmlSettings = new XmlWriterSettings();
                xmlSettings.Indent = true;
                xmlSettings.IndentChars = "\t";
                try
                {
                    using (XmlWriter xw = XmlWriter.Create(XmlPath, xmlSettings))
                    {
                        xw.WriteStartElement("license");
                        xw.WriteStartElement("packages");
                        xw.WriteEndElement();
                        xw.WriteStartElement("computers");
                        xw.WriteEndElement();
                        xw.WriteEndElement();
                        xw.Flush();
                        xw.Close();
                    }
                }
                catch (Exception e)
                {
                    string errMsg = e.Message;
                    bIgnoreInsertLicense = true;
                }
            }

            if (bIgnoreInsertLicense == false)
            {
                // "101,ABCD,2" stores the encrypted ABCD under package 101 with count "1", while
                // "101,,2" takes every serial for 101 from the temporary XML. "101,X,1" ignores X
                // and passes a null serial. An entry without exactly two commas is skipped.
                foreach (string BeforeSerialNumber in BeforeRandomSerials)
                {
                    if (BeforeSerialNumber.IndexOf(',') < 0)
                    {
                        // 所定のライセンス管理XMLに記録する形式でない可能性が高いので、無視して次に進む
                        continue;
                    }
                    string[] Fields = BeforeSerialNumber.Split(',');
                    if (Fields.Length != 3)
                    {
                        continue;
                    }
                    try
                    {
                        // A non-numeric type, a missing temporary XML or any XML error throws
                        // here, and only this entry is skipped.
                        int serialType = Int32.Parse(Fields[2]);
                        List<string> serialList = new List<string>();
                        if (serialType != 1)
                        {
                            if (string.IsNullOrEmpty(Fields[1]))
                            {
                                // シリアルが指定されていないので一時XMLから取得する
                                serialList = TempSerialXml.GetSerials(Fields[0]);
                            }
                            else
                            {
                                serialList.Add(Fields[1]);
                            }
                            foreach (string sl in serialList)
                            {
                                string serial = EncryptString(sl, defaultPassword);
                                addPackageElements(Fields[0], serial, serialType, XmlPath);
                            }
                        }
                        else
                        {
                            addPackageElements(Fields[0], null, serialType, XmlPath);
                        }
                    }
                    catch (Exception e)
                    {
                        string errMsg = e.Message;
                        continue;
                    }
                }
            }
            return RetVal;
        }

        /// <summary>引数のIDのパッケージの配下にあるシリアル情報を削除する</summary>
        public void EraseIdsInXml(string[] Ids, string XmlPath)
        {
            // Load the XmlDocument with the XML
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file refers
            // to.
            doc.XmlResolver = null;
            doc.Load(XmlPath);
            // Remove the package nodes
            XmlNode packages = doc.SelectSingleNode
            (string.Format("{0}/{1}", "license", "packages"));
            // Each whole package element whose Id equals any of Ids is removed, together with its
            // children. A missing license/packages path leaves packages null and throws, since
            // nothing here catches.
            int before = packages.ChildNodes.Count;
            // The children are copied to a list first, so removals cannot disturb the iteration.
            foreach (XmlNode package in packages.ChildNodes.Cast<XmlNode>().ToList())
            {
                bool erase = false;
                if (package.LocalName == "package")
                {
                    XmlElement packageElement = package as XmlElement;
                    for (int i = 0; i < Ids.Length; i++)
                    {
                        if (packageElement.GetAttribute("Id") == Ids[i])
                        {
                            erase = true;
                            break;
                        }
                    }
                }
                if (erase)
                {
                    packages.RemoveChild(package);
                }
            }
            int after = packages.ChildNodes.Count;
            // The file is rewritten as indented UTF-8 only when at least one package was removed.
            if (before > after)
            {
                XmlTextWriter writer = new XmlTextWriter(XmlPath, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                doc.WriteContentTo(writer);
                writer.Close();
            }
        }

        /// <summary>ライセンス管理XMLの所定のパッケージの回数制限契約ごとのシリアル情報要素を追加する</summary>
        /// <param name="Id">パッケージID</param>
        /// <param name="SerialStr">シリアル文字列</param>
        /// <param name="SerialType">シリアルタイプ</param>
        private void addPackageElements(string Id, string SerialStr, int SerialType, string XmlPath)
        {
            // Reloads the file on every call. The first package with a matching Id gets the serial
            // unless an identical number attribute already exists under it. If no package matches,
            // a new package holding serial_numbers (with the serial) and an empty computers
            // element is appended. Type 5 serials get no count attribute, and all other types get
            // count "1".
            bool packageExist = false;
            bool saveChanges = false;
            // Load the XmlDocument with the XML
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(XmlPath);

            // すでに所定のIDのパッケージがあればその配下にシリアル文字列を記録する
            XmlNode packages = doc.SelectSingleNode
                (string.Format("{0}/{1}", "license", "packages"));
            foreach (XmlNode package in packages.ChildNodes)
            {
                if (package.LocalName == "package")
                {
                    XmlElement packageElement = package as XmlElement;
                    if (packageElement.GetAttribute("Id") == Id)
                    {
                        // 引数のシリアル文字列が記録済みであれば何もしない
                        bool alreadySerial = false;
                        // A matching package must have a serial_numbers child; without one this
                        // call throws and the caller skips the entry.
                        XmlNode serialNumbers = package.SelectSingleNode
                            (string.Format("{0}", "serial_numbers"));
                        foreach (XmlNode serialNumber in serialNumbers.ChildNodes)
                        {
                            if (serialNumber.LocalName == "serial_number")
                            {
                                XmlElement sn = serialNumber as XmlElement;
                                // Compares encrypted text, which works only because encrypting a
                                // serial with the same password always gives the same result.
                                if (sn.GetAttribute("number") == SerialStr)
                                {
                                    alreadySerial = true;
                                    break;
                                }
                            }
                        }
                        if (!alreadySerial)
                        {
                            // 所定のパッケージ配下に新規シリアル文字列のノードを追加する
                            XmlElement serialNumberElement = null;
                            serialNumberElement = doc.CreateElement("serial_number");
                            serialNumberElement.SetAttribute("number", SerialStr);
                            if (SerialType != 5)
                            {
                                serialNumberElement.SetAttribute("count", "1");
                            }
                            serialNumbers.AppendChild(serialNumberElement);
                            saveChanges = true;
                        }

                        packageExist = true;
                        break;
                    }
                }
            }

            // 所定のパッケージが無いので新規にパッケージ要素を追加し、その配下にシリアルノードを作成する
            if (!packageExist)
            {
                XmlElement packageElement = null;
                packageElement = doc.CreateElement("package");
                packageElement.SetAttribute("Id", Id);
                XmlElement serialNumbersElement = null;
                serialNumbersElement = doc.CreateElement("serial_numbers");
                XmlElement serialNumberElement = null;
                serialNumberElement = doc.CreateElement("serial_number");
                serialNumberElement.SetAttribute("number", SerialStr);
                if (SerialType != 5)
                {
                    serialNumberElement.SetAttribute("count", "1");
                }
                serialNumbersElement.AppendChild(serialNumberElement);
                packageElement.AppendChild(serialNumbersElement);
                XmlElement computersElement = null;
                computersElement = doc.CreateElement("computers");
                packageElement.AppendChild(computersElement);
                XmlNode licences = doc.SelectSingleNode
                    (string.Format("{0}/{1}", "license", "packages"));
                licences.AppendChild(packageElement);
                saveChanges = true;
            }

            // XMLに変更があった場合にだけ上書き保存する
            if (saveChanges)
            {
                XmlTextWriter writer = new XmlTextWriter(XmlPath, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                doc.WriteContentTo(writer);
                writer.Close();
            }
        }

        /// <summary>文字列を暗号化する</summary>
        public string EncryptString(string sourceString, string password = defaultPassword)
        {
            // Null or empty input returns null without encrypting. Otherwise the UTF-8 bytes are
            // encrypted with the CBC mode and PKCS7 padding defaults and returned as Base64; any
            // exception also yields null.
            string retVal = null;
            if (string.IsNullOrEmpty(sourceString))
            {
                return retVal;
            }
            try
            {
                // RijndaelManaged defaults to a 256-bit key and a 128-bit block, so the derivation
                // produces 32 key bytes and a 16-byte IV.
                RijndaelManaged rijndael = new RijndaelManaged();
                byte[] key, iv;
                GenerateKeyFromPassword(password, rijndael.KeySize, out key, rijndael.BlockSize, out iv);
                rijndael.Key = key;
                rijndael.IV = iv;

                byte[] sourceBytes = System.Text.Encoding.UTF8.GetBytes(sourceString);
                ICryptoTransform encryptor = rijndael.CreateEncryptor();
                byte[] encryptBytes = encryptor.TransformFinalBlock(sourceBytes, 0, sourceBytes.Length);
                encryptor.Dispose();
                retVal = Convert.ToBase64String(encryptBytes);
            }
            catch (Exception e)
            {
                string errMsg = e.Message;
                retVal = null;
            }
            return retVal;
        }

        /// <summary>文字列を復号する</summary>
        public string DecryptString(string sourceString, string password = defaultPassword)
        {
            // Reverses EncryptString and returns null instead of throwing for null or invalid
            // Base64, or for a wrong password that breaks the padding. The password and salt must
            // match those used to encrypt.
            string retVal = null;
            try
            {
                RijndaelManaged aes = new RijndaelManaged();
                byte[] key, iv;
                GenerateKeyFromPassword(password, aes.KeySize, out key, aes.BlockSize, out iv);
                aes.Key = key;
                aes.IV = iv;

                byte[] bSourceStr = Convert.FromBase64String(sourceString);
                ICryptoTransform decryptor = aes.CreateDecryptor();
                byte[] decryptBytes = decryptor.TransformFinalBlock(bSourceStr, 0, bSourceStr.Length);
                decryptor.Dispose();
                retVal = System.Text.Encoding.UTF8.GetString(decryptBytes);
            }
            catch (Exception e)
            {
                string errMsg = e.Message;
                retVal = null;
            }
            return retVal;
        }

        /// <summary>パスワードからキーを生成する</summary>
        private void GenerateKeyFromPassword(string password,
                                             int keySize,
                                             out byte[] key,
                                             int blockSize,
                                             out byte[] iv)
        {
            //saltの作成
            byte[] salt = System.Text.Encoding.UTF8.GetBytes("PLACEHOLDER_SALT");
            //Rfc2898DeriveBytesオブジェクトを作成する
            System.Security.Cryptography.Rfc2898DeriveBytes deriveBytes =
                new System.Security.Cryptography.Rfc2898DeriveBytes(password, salt);
            //反復処理回数を指定する デフォルトで1000回
            deriveBytes.IterationCount = 1200;
            //共有キーと初期化ベクタを生成する
            key = deriveBytes.GetBytes(keySize / 8);
            // The IV comes from the same PBKDF2 stream right after the key. Key and IV therefore
            // depend on the order of these two calls, on the 1200 iterations and on the fixed
            // salt; changing any of them leaves stored serials undecryptable and unmatched.
            iv = deriveBytes.GetBytes(blockSize / 8);
        }
    }
}
