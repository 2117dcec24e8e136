/*
 * Represents one problem entry for printing and maps it to and from an XML element: scalar
 * attributes, text child elements, a Style child, and two XML fragments, SearchSetting and
 * Information, kept as raw XElement values. Getting NewString joins the searchcondition part of
 * SearchSetting and the probleminformations part of Information into one informationxmldata
 * string. Setting NewString splits such a string back into the two fragments.
 * SearchConditionString gives the stored SearchSetting as text.
 */
using System;
using System.Xml.Linq;

namespace Dorlania.CYTETEC.PrintCreator.Utility.PrintXML.Elements.ProblemsElement
{
    public class Problem : ProblemBase
    {
        public ushort? Type = 0;

        public string CdRomId = "CytetecNeo";

        public bool? IsUDB = false;

        public string Title = "";

        public string TitleHeader = "";

        public string OriginalSource = "";

        public string Author = "";

        public string OriginalAuthor = "";

        public Style Style;

        /// <summary>
        /// Holds the whole SearchSetting element as read, not just its content, and getNewString
        /// looks for informationxmldata directly under it.
        /// </summary>
        public XElement SearchSetting = null;

        public XElement Information = null;

        public string File = ""; // PFDのデータベースとの紐付けに使用

        public string OriginalFile = ""; // PFDのデータベースとの紐付けに使用

        public string UserTitleFile = ""; // ユーザエリア告知

        public enum KiremeType_Plobrem
        {
            BEFORE_CYTETEC2003 = 0,
            LINE_BY_LINE = 1,
            NORMALIZATION = 2,
        }

        public KiremeType_Plobrem? KiremeType = KiremeType_Plobrem.NORMALIZATION;

        /// <summary>
        /// 簡易印刷用に、問題グループマネージャから取得する情報を
        /// 連結させた文字列を返す
        /// </summary>
        public string NewString
        {
            get { return getNewString(); }
            set { setNewString(value); }
        }
        
        /// <summary>
        /// 問題細分化条件のXml文字列を取得する。
        /// </summary>
        public string SearchConditionString
        {
            get
            {
                // Gives the whole stored element, outer SearchSetting tag included, or an empty
                // string when nothing is stored.
                if (SearchSetting != null)
                {
                    return SearchSetting.ToString();
                }
                return "";
            }
        }

        /// <summary>
        /// 初期化するコンストラクタ
        /// </summary>
        public Problem() : base("Problem")
        {
            // Style is created here because GetXMLElement and SetXMLElement call it without a null
            // check.
            Style = new Style();
        }

        /// <summary>
        /// XElementを返します。
        /// </summary>
        /// <returns>XElement</returns>
        public override XElement GetXMLElement(string name)
        {
            XElement element = new XElement(name);
            element.Add(Type == null ? null : new XAttribute("Type", Type));
            element.Add(CdRomId == null ? null : new XAttribute("CdRomId", CdRomId));
            element.Add(IsUDB == null ? null : new XAttribute("IsUDB", IsUDB));
            // Text fields become child elements rather than attributes. A null text still writes
            // an empty element, because Add skips the null content.
            element.Add(new XElement("Title", Title));
            element.Add(new XElement("TitleHeader", TitleHeader));
            element.Add(new XElement("OriginalSource", OriginalSource));
            element.Add(new XElement("Author", Author));
            element.Add(new XElement("OriginalAuthor", OriginalAuthor));
            element.Add(Style.GetXMLElement("Style"));
            // The stored element is the outer SearchSetting element read by SetXMLElement, so only
            // its attributes and content are written under a new SearchSetting element.
            element.Add(new XElement("SearchSetting", SearchSetting?.Attributes(), SearchSetting?.Nodes()));
            // When SearchSetting or Information is null, an empty element is still written.
            // Reading it back stores that empty element instead of null, so after a round trip
            // SearchConditionString returns an empty SearchSetting tag rather than an empty
            // string.
            element.Add(new XElement("Information", Information?.Attributes(), Information?.Nodes()));
            element.Add(File == null ? null : new XAttribute("File", File));
            element.Add(OriginalFile == null ? null : new XAttribute("OriginalFile", OriginalFile));
            element.Add(UserTitleFile == null ? null : new XAttribute("UserTitleFile", UserTitleFile));
            // The nullable enum is written as its int value, and left out when null.
            element.Add(KiremeType == null ? null : new XAttribute("KiremeType", (int)KiremeType));
            return element;
        }

        /// <summary>
        /// XElementから値をセットします。
        /// </summary>
        /// <param name="element"></param>
        public override void SetXMLElement(XElement element)
        {
            // No current value is kept here: each field takes whatever its attribute or child
            // gives. SearchSetting and Information hold references to the input's own child
            // elements.
            if (element == null)
            {
                return;
            }
            this.Type = GetAttributeUShortValue(element.Attribute("Type"));
            this.CdRomId = GetAttributeStringValue(element.Attribute("CdRomId"));
            this.IsUDB = GetAttributeBoolValue(element.Attribute("IsUDB"));
            this.Title = GetElementStringValue(element.Element("Title"));
            this.TitleHeader = GetElementStringValue(element.Element("TitleHeader"));
            this.OriginalSource = GetElementStringValue(element.Element("OriginalSource"));
            this.Author = GetElementStringValue(element.Element("Author"));
            this.OriginalAuthor = GetElementStringValue(element.Element("OriginalAuthor"));
            this.Style.SetXMLElement(element.Element("Style"));
            this.SearchSetting = element.Element("SearchSetting");
            this.Information = element.Element("Information");
            this.File = GetAttributeStringValue(element.Attribute("File"));
            this.OriginalFile = GetAttributeStringValue(element.Attribute("OriginalFile"));
            this.UserTitleFile = GetAttributeStringValue(element.Attribute("UserTitleFile"));
            this.KiremeType = (KiremeType_Plobrem?)GetAttributeIntValue(element.Attribute("KiremeType"));
        }

        /// <summary>
        /// 簡易印刷用に、問題グループマネージャから取得する情報を
        /// 連結させた文字列を返す
        /// </summary>
        private string getNewString()
        {
            // The copy that carries the result's tag and attributes comes from SearchSetting's
            // informationxmldata when it is present, otherwise from Information's. Its children
            // are then removed on the copy, so only the two chosen parts are added back and the
            // source stays as it was.
            XElement searchsettingNew = null;

            if (SearchSetting != null && SearchSetting.Element("informationxmldata") != null)
            {
                searchsettingNew = new XElement(SearchSetting.Element("informationxmldata"));
                searchsettingNew.RemoveNodes();
            }
            else if (Information != null && Information.Element("informationxmldata") != null)
            {
                searchsettingNew = new XElement(Information.Element("informationxmldata"));
                searchsettingNew.RemoveNodes();
            }
            else
            {
                // SearchタグもInformationタグもNullの場合 新しいStringはNullを返す
                return null;
            }
            
            // The searchcondition comes only from SearchSetting, and probleminformations comes
            // only from Information. Adding an element that already has a parent copies it, so the
            // stored fragments stay unchanged. For example, with SearchSetting null, the result
            // has Information's attributes and only probleminformations.
            if (SearchSetting != null && SearchSetting.Element("informationxmldata") != null &&
                SearchSetting.Element("informationxmldata").Element("searchcondition") != null)
            {
                searchsettingNew.Add(SearchSetting.Element("informationxmldata").Element("searchcondition"));
            }
            if (Information != null && Information.Element("informationxmldata") != null &&
                Information.Element("informationxmldata").Element("probleminformations") != null)
            {
                searchsettingNew.Add(Information.Element("informationxmldata").Element("probleminformations"));
            }
            return searchsettingNew.ToString();
        }
        
        /// <summary>
        /// 簡易印刷用に、問題グループマネージャから取得する情報を
        /// 連結させた文字列から、情報を設定する
        /// </summary>
        private void setNewString(string value)
        {
            // The value must be well-formed XML, because XDocument.Parse throws on anything else.
            // If the root is not named informationxmldata, both fragments are cleared.
            var element = XDocument.Parse(value).Element("informationxmldata");
            XElement search = null;
            XElement info = null;
            if (element == null)
            {
                SearchSetting = null;
                Information = null;
                return;
            }
            try
            {
                search = element.Element("searchcondition");
            }
            catch
            {
                search = null;
            }
            try
            {
                info = element.Element("probleminformations");
            }
            catch
            {
                info = null;
            }
            // The two parts are taken out before the children are removed, so they survive. The
            // copies made from element then carry only its tag and attributes.
            element.RemoveNodes();
            XElement searchsettingNew = new XElement(element);
            // When a part is missing, its field is left as it was rather than cleared, so a string
            // without searchcondition keeps the earlier SearchSetting.
            if (search != null)
            {
                searchsettingNew.Add(search);
                SearchSetting = new XElement("SearchSetting", searchsettingNew);
            }
            // A second copy is needed because the first one now holds search, and Information must
            // get the attributes without it.
            searchsettingNew = new XElement(element);
            if (info != null)
            {
                searchsettingNew.Add(info);
                Information = new XElement("Information", searchsettingNew);
            }
        }
    }
}
