/*
 * Holds one print document and reads and writes it as a single XML file with a "Print" root
 * element. The document holds the author, comment, style, font, header and footer lists, problems
 * and two version values. Load passes each named child element to the SetXMLElement of the
 * matching member object, then reads the version attributes. Save does the reverse, adding each
 * member's GetXMLElement result in a fixed order and then the version attributes. Both methods
 * catch every exception and return false, so a caller learns of a failure only from the bool
 * result.
 */
using System;
using System.Xml.Linq;
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.FontElement;
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.HeaderFooterElement;
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintStyleElement;
using Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.PrintElement
{
    /// <summary>
    /// 印刷ファイルの情報を格納します。
    /// </summary>
    public class Print
    {
        /// <summary>
        /// 作者を設定します。
        /// </summary>
        public string Author = "";
        /// <summary>
        /// コメントを設定します。
        /// </summary>
        public string Comment = "";
        /// <summary>
        /// プリント設定情報を取得、設定します。
        /// </summary>
        public PrintStyle PrintStyle = new PrintStyle();

        /// <summary>
        /// フォントの情報を取得、設定します。
        /// </summary>
        public Font Font = new Font();

        /// <summary>
        /// ヘッダファイルの一覧を取得、設定します。
        /// </summary>
        public HeaderCollection Headers = new HeaderCollection();

        /// <summary>
        /// フッターファイルの一覧を取得、設定します。
        /// </summary>
        public FooterCollection Footers = new FooterCollection();

        /// <summary>
        /// 問題の情報を取得、設定します。
        /// </summary>
        public ProblemsCollection Problems = new ProblemsCollection();

        /// <summary>
        /// 作成バージョン番号を取得、設定します。
        /// </summary>
        public Version SaveVersion = new Version();

        /// <summary>
        /// 起動に必要なバージョン番号を取得、設定します。
        /// </summary>
        public Version OpenMinVersion = new Version();

        /// <summary>
        /// Border settings write these values as plain integers and cast them back when loading; a
        /// cast to an enum does not check the value, so a number outside 0 to 4 still loads.
        /// </summary>
        public enum BorderType
        {
            /// <summary>
            /// 0	なし
            /// </summary>
            NONE = 0,

            /// <summary>
            /// 1	実線 1-pt
            /// </summary>
            LINE1 = 1,

            /// <summary>
            /// 2	実線 1-pt
            /// </summary>
            LINE2 = 2,

            /// <summary>
            /// 3	点線
            /// </summary>
            DOT = 3,

            /// <summary>
            /// 4	双線
            /// </summary>
            DOUBLE = 4
        }

        /// <summary>
        /// 既定のコンストラクタ　（引数なし）
        /// </summary>
        public Print() { }

        /// <summary>
        /// 印刷ファイルの情報を初期化します。
        /// </summary>
        public Print(String fname)
            : this()
        {
            // The result of Load is not returned, so a failed load leaves this instance holding
            // default values, or whatever it had read before the failure.
            Load(fname);
        }

        /// <summary>
        /// ファイルから、印刷に必要な情報を読み取る
        /// </summary>
        public bool Load(string fname)
        {
            try
            {
                // When the file has no "Print" root, element is null, and the next line throws a
                // NullReferenceException that the catch below turns into false.
                XElement element = XDocument.Load(fname).Element("Print");
                // A missing Author element sets Author to null. Save then writes an empty
                // <Author/>, which loads back as "".
                Author = element.Element("Author") == null ? null : element.Element("Author").Value;
                Comment = element.Element("Comment") == null ? null : element.Element("Comment").Value;
                PrintStyle.SetXMLElement(element.Element("PrintStyle"));
                Font.SetXMLElement(element.Element("Font"));
                // HeaderCollection returns without change when its element is missing, and it
                // appends to any headers already held.
                Headers.SetXMLElement(element.Element("Headers"));
                Footers.SetXMLElement(element.Element("Footers"));
                Problems.SetXMLElement(element.Element("Problems"));

                // SaveVersion2 属性がなければ従来の SaveVersion 属性から
                if (element.Attribute("SaveVersion2") == null)
                    SaveVersion.VersionStringValue = element.Attribute("SaveVersion") == null ? null : element.Attribute("SaveVersion").Value;
                else
                    SaveVersion.VersionStringValue = element.Attribute("SaveVersion2").Value;
                // When the attribute is missing, null is passed on, and Version then keeps its
                // earlier number parts.
                OpenMinVersion.VersionStringValue = element.Attribute("OpenMinVersion") == null ? null : element.Attribute("OpenMinVersion").Value;
                return true;
            }
            catch
            {
                // A missing file, malformed XML or an exception from any member's SetXMLElement
                // all end here.
                return false;
            }
        }

        /// <summary>
        /// ファイルに、印刷に必要な情報を書き込む
        /// </summary>
        public bool Save(string fname)
        {
            try
            {
                XDocument doc = new XDocument();
                XElement element = new XElement("Print");
                element.Add(new XElement("Author", Author));
                element.Add(new XElement("Comment", Comment));
                element.Add(PrintStyle.GetXMLElement("PrintStyle"));
                element.Add(Font.GetXMLElement("Font"));
                // A member that returns null, such as an empty header list, adds nothing, so that
                // element is absent on the next Load.
                element.Add(Headers.GetXMLElement("Headers"));
                element.Add(Footers.GetXMLElement("Footers"));
                element.Add(Problems.GetXMLElement("Problems"));
                // SaveVersion is always this fixed literal, while SaveVersion2 carries this
                // instance's value. Load reads SaveVersion only when SaveVersion2 is absent.
                element.Add(new XAttribute("SaveVersion", "19.0.0.0"));
                // XAttribute stores Version.ToString(), so a Version that was never set writes "".
                // On Load, "" parses to major version 0.
                element.Add(new XAttribute("SaveVersion2", SaveVersion));
                element.Add(new XAttribute("OpenMinVersion", OpenMinVersion));

                doc.Add(element);
                // XDocument.Save creates the file or overwrites an existing one at fname.
                doc.Save(fname);
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
