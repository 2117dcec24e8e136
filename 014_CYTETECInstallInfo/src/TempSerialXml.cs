/*
 * Keeps id/serial pairs between calls in a fixed-name XML file under the user's temp folder. Write
 * replaces the file with one package element per pair, GetSerials returns every serial stored for
 * an Id, and Delete removes the file. All three use the path from GetTempXmlPath, so GetSerials
 * finds nothing until a Write has run, and it throws if the file is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;

namespace CYTETECInstallInfo
{
    /// <summary>一時的にIDとシリアル情報を入れるXMLの読み書きを行うクラス</summary>
    public class TempSerialXml
    {
        public TempSerialXml()
        {
        }

        /// <summary>IDとシリアル番号を一時XMLに書き込む</summary>
        /// <param name="IdAndSerials">シリアル番号文字列の前にIDが付いたものをカンマで区切って連結した文字列パック</param>
        public static void Write(List<string> IdAndSerials)
        {
            string TempXmlPath = GetTempXmlPath();
            // Deleting first leaves only this call's pairs in the file; File.Delete does not throw
            // when the file is absent. Write errors are swallowed, so a failed write can leave no
            // file or an incomplete one.
            File.Delete(TempXmlPath);

            try
            {
                XmlWriterSettings xmlSettings = new XmlWriterSettings();
                xmlSettings.Indent = true;
                xmlSettings.IndentChars = "\t";
                using (XmlWriter xw = XmlWriter.Create(TempXmlPath, xmlSettings))
                {
                    xw.WriteStartElement("packages");
                    foreach (string IdAndSerial in IdAndSerials)
                    {
                        // "101,ABCD" writes Id 101 and serial ABCD, and any text after a second
                        // comma is dropped.
                        if (IdAndSerial.Contains(","))
                        {
                            string[] wrk = IdAndSerial.Split(',');
                            xw.WriteStartElement("package");
                            xw.WriteAttributeString("Id", wrk[0]);
                            xw.WriteAttributeString("serial_number", wrk[1]);
                            xw.WriteEndElement();
                        }
                    }
                    xw.WriteEndElement();
                    xw.Flush();
                    xw.Close();
                }
            }
            catch (Exception e)
            {
                string errMsg = e.Message;
            }
        }

        /// <summary>指定の所定IDのシリアル番号文字列をすべて取得する</summary>
        /// <param name="Id">ID文字列</param>
        public static List<string> GetSerials(string Id)
        {
            // Collects, in file order, the serial_number of every package element at any depth
            // whose Id matches, skipping empty or missing values. A missing file makes
            // XmlReader.Create throw, and nothing here catches it.
            List<string> Serials = new List<string>();
            string TempXmlPath = GetTempXmlPath();
            XmlReaderSettings xmlSettings = new XmlReaderSettings();
            xmlSettings.IgnoreWhitespace = true;
            xmlSettings.IgnoreComments = true;

            using (XmlReader xr = XmlReader.Create(TempXmlPath, xmlSettings))
            {
                while (xr.Read())
                {
                    XmlNodeType nodeType = xr.MoveToContent();
                    if (nodeType == XmlNodeType.Element)
                    {
                        if (xr.HasAttributes && xr.LocalName == "package")
                        {
                            if (xr.GetAttribute("Id") == Id)
                            {
                                string serial = xr.GetAttribute("serial_number");
                                if (!string.IsNullOrEmpty(serial))
                                {
                                    Serials.Add(serial);
                                }
                            }
                        }
                    }
                }
                xr.Close();
            }
            return Serials;
        }

        /// <summary>一時的に登録するシリアル情報のパスを取得する</summary>
        static private string GetTempXmlPath()
        {
            // Fixed file name in the user's temp folder.
            return Path.Combine(Path.GetTempPath(), "sidandserials.xml");
        }


        public static void Delete()
        {
            File.Delete(GetTempXmlPath());
        }
    }
}
