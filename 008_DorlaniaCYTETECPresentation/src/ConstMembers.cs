/*
 * Holds the shared constants for the presentation controls: the minimum Flash version, the file
 * and folder names looked up under a book's data folder, and the XML attribute and element names
 * used to read the index and page lists and to mark them up. The controls read these through the
 * nested structs. None of the structs has instance members; they only group related constants
 * under one name.
 */
using System;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// コンスタントメンバー
    /// </summary>
    public static class ConstMembers
    {
        #region 必要バージョン
        public struct NecsesaryVersion
        {
            /// <summary>
            /// UCPage's constructor passes this value to the installed Flash version check.
            /// </summary>
            public const double Flash = 10;
        }
        #endregion

        #region ファイルリストで使用するSystem使用ファイル類
        public struct SystemFileList
        {
            //空データのFlashを指定する
            public const string BlankSwf = "blank.swf";
        }
        #endregion

        #region システム標準のデフォルト値一覧
        /// <summary>
        /// システム標準のデフォルト値一覧
        /// </summary>
        public struct SystemDefaultValueList
        {
            //章データ名
            public const string BookData = "book.zip";
            //疑似起動モードの画像データ名
            public const string PaperImageData = "book.zip";
            //疑似起動モードかどうかを決めるファイル名
            public const string PaperImageConfigFile = "booki.xml";
            //ファイルリスト名
            public const string BookFile = "book.xml";
            //一時パスのペーパーパス名
            public const string TempPaperDirectoryName = "Paper";
            //紙面のパスワード
            public const string PaperPassword = "<PAPER_PASSWORD>";
            //印刷用の目次ファイル名
            public const string IndexPrintFileName = "index_print.xml";
            //Data
            public const string Data = "Data";

        }
        #endregion

        #region XMLの属性名一覧
        /// <summary>
        /// The files supply pageno, while isselected and isexpand are not read from them. UCIndex
        /// writes those two onto loaded nodes as the strings "True" and "False" to drive selection
        /// and expansion in the tree.
        /// </summary>
        public struct XmlAttributeName
        {
            //ページ名
            public const string PageNo = "pageno";
            //左右名
            public const string PagePosition = "position";
            //大電子書籍ファイル名
            public const string BookFilename = "filename";
            //見開き番号
            public const string SpreadNo = "no";
            //左ページ
            public const string LeftPage = "left";
            //右ページ
            public const string RightPage = "right";
            //データセット
            public const string Data = "data";
            //選択されているかどうか
            public const string IsSelected = "isselected";
            //フォルダを開くかどうか
            public const string IsExpand = "isexpand";
            //データバージョン
            public const string DataVersion = "dataversion";
        }
        #endregion

        #region リンク情報の管理文字
        public struct XmlAttributeValue
        {
            public const string Left = "left";
            public const string Right = "right";
        }
        #endregion

        #region XML属性名で扱う属性名の一覧
        /// <summary>
        /// PageElement is a full XPath from the document root, while the other entries are single
        /// element names.
        /// </summary>
        public struct XmlElementName
        {
            //XPATHの設定用
            //エレメントページ
            public const string PageElement = "/index/book/page";
            //ブック
            public const string Index = "index";
            //ブック
            public const string Book = "book";
            //ページ
            public const string Page = "page";
        }
        #endregion
    }
}
