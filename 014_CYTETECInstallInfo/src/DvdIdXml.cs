/*
 * Reads one attribute from the first package element that has attributes, streaming the file with
 * XmlReader and stopping at that element. GetNeoId always reads Id and lets errors such as a
 * missing file propagate. GetAttributeFromXml takes the attribute name and swallows every
 * exception.
 */
using System;
using System.Xml;

namespace CYTETECInstallInfo
{
    public class DvdIdXml
    {
	    public string GetNeoId(string DvdIdXmlPath)
	    {
		    string NeoId = "";
		    XmlReaderSettings Settings = new XmlReaderSettings();
		    // 空白や改行を無視する設定
		    Settings.IgnoreWhitespace = true;
		    Settings.IgnoreComments = true;

		    using (XmlReader Reader = XmlReader.Create(DvdIdXmlPath, Settings))
		    {
			    while (Reader.Read())
			    {
				    // 開始タグかつ属性を持つ時に探す
				    if (Reader.MoveToContent() == XmlNodeType.Element && Reader.HasAttributes)
				    {
					    // もし要素名がpackageだったら
					    if (Reader.LocalName == "package")
					    {
						    // Null if this package element lacks Id; stays an empty string if no
						    // package element with attributes is found.
						    NeoId = Reader.GetAttribute("Id");
						    break;
					    }
				    }
			    }
			    Reader.Close();
		    }
		    return NeoId;
	    }
		public string GetAttributeFromXml(string DvdIdXmlPath, string Attr)
		{
			string NeoId = "";
			XmlReaderSettings Settings = new XmlReaderSettings();
			// 空白や改行を無視する設定
			Settings.IgnoreWhitespace = true;
			Settings.IgnoreComments = true;

			try
			{
				// ロード
				using (XmlReader Reader = XmlReader.Create(DvdIdXmlPath, Settings))
				{
					while (Reader.Read())
					{
						// 開始タグかつ属性を持つ時に探す
						if (Reader.MoveToContent() == XmlNodeType.Element && Reader.HasAttributes)
						{
							// もし要素名がpackageだったら
							if (Reader.LocalName == "package")
							{
								NeoId = Reader.GetAttribute(Attr);
								break;
							}
						}
					}
					Reader.Close();
				}
			}
			catch (Exception e)
			{
				// Any load or parse error ends the read, and an empty string is returned.
				string dummy = e.Message;
			}
			return NeoId;
		}
    }
}
