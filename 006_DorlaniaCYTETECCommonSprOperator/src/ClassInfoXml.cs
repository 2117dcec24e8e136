/*
 * Reads and writes an XML index that groups numbered classes, each with a start and end file name,
 * under layout types, and keeps a page count for each layout. AddClassInfoXml creates the file
 * with an empty ClassInfo root when it is missing. It then loads the file as a DOM, refreshes the
 * layout's page count from the PNG files beside it, replaces the class entry and rewrites the
 * file. Load instead streams the file once into layoutTypeInfoList and totalClassCount, which the
 * GetPage, GetStartFile and GetEndFile lookups then read. Only the constructor taking IsLoading
 * creates that list, so on instances built otherwise the lookups return 0 or an empty string.
 * Failures are reported through status codes and errorMessage rather than as exceptions.
 */
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Dorlania.CYTETEC.Common.SprOperator
{
    /// <summary>
    /// レイアウト情報
    /// </summary>
    public class LayoutTypeInfo
    {
        /// <summary>
        /// Starts with an empty FileInfo list so Load can append Class entries right after adding
        /// the layout.
        /// </summary>
        public LayoutTypeInfo(string LayoutType, int Page)
        {
            this.LayoutType = LayoutType;
            this.Page = Page;
            this.FileInfo = new List<ImageFileInfo>();
        }

        /// <summary>
        /// Holds the type attribute of a Layout element; lookups compare it with ==, so matching is
        /// case-sensitive.
        /// </summary>
        public string LayoutType { get; set; }
        /// <summary>
        /// Page count read from the page attribute, which AddClassInfoXml sets to the number of
        /// matching PNG files.
        /// </summary>
        public int Page { get; set; }

        public List<ImageFileInfo> FileInfo { get; set; }
    }

    /// <summary>
    /// クラス情報
    /// </summary>
    public class ImageFileInfo
    {
        public ImageFileInfo(int ClassNumber, string StartFileName, string EndFileName)
        {
            this.ClassNumber = ClassNumber;
            this.StartFileName = StartFileName;
            this.EndFileName = EndFileName;
        }

        /// <summary>
        /// Matched against the number attribute; classes are numbered from 1, and the
        /// single-argument GetEndFile looks up the class equal to totalClassCount.
        /// </summary>
        public int ClassNumber { get; set; }
        public string StartFileName { get; set; }
        public string EndFileName { get; set; }
    }

    /// <summary>
    /// ClassInfo.xmlファイル制御クラス
    /// </summary>
    public class ClassInfoXml
    {
        //xmlファイルパス
        public string xmlPath { get; private set; }
        /// <summary>
        /// Set to the exception message of a failed step; successful calls do not reset it, so it
        /// can still hold an older message.
        /// </summary>
        public string errorMessage { get; set; }

        // クラスの総数
        private int totalClassCount {  get; set; }
        // レイアウト情報
        private List<LayoutTypeInfo> layoutTypeInfoList { get; set; }

        //ステータスコード定義
        public static readonly int CodeSuccess = 0;
        /// <summary>
        /// CreateClassInfoXml returns CodeAlreadyExist for an existing file, and AddClassInfoXml
        /// treats that like success and goes on.
        /// </summary>
        public static readonly int CodeError = -1;
        public static readonly int CodeAlreadyExist = 10;

        //xml要素、属性名
        public static readonly string StrRootClassInfo = "ClassInfo";
        public static readonly string StrElemLayout = "Layout";
        public static readonly string StrElemClass = "Class";
        public static readonly string StrAttrTotalClassCount = "totalclasscount";
        public static readonly string StrAttrType = "type";
        public static readonly string StrAttrPage = "page";
        public static readonly string StrAttrNumber = "number";
        public static readonly string StrAttrStartFile = "startfile";
        public static readonly string StrAttrEndFile = "endfile";

        /// <summary>
        /// Leaves xmlPath and layoutTypeInfoList null: AddClassInfoXml then ends with CodeError and
        /// the lookups return 0 or an empty string.
        /// </summary>
        public ClassInfoXml()
        {
            this.totalClassCount = 0;
            this.errorMessage = "";
        }

        /// <summary>
        /// Sets the path but not layoutTypeInfoList, so it serves writing through AddClassInfoXml,
        /// while lookups on this instance return 0 or an empty string.
        /// </summary>
        public ClassInfoXml(string XmlPath)
        {
            this.totalClassCount = 0;
            this.xmlPath = XmlPath;
            this.errorMessage = "";
        }

        /// <summary>
        /// The only constructor that creates layoutTypeInfoList; with IsLoading true it loads at
        /// once, and a failed load shows only through errorMessage because Load's result is
        /// dropped.
        /// </summary>
        public ClassInfoXml(string XmlPath, bool IsLoading)
        {
            this.totalClassCount = 0;
            this.xmlPath = XmlPath;
            layoutTypeInfoList = new List<LayoutTypeInfo>();
            this.errorMessage = "";
            if (IsLoading)
            {
                Load();
            }
        }

        ~ClassInfoXml()
        {
        }

        /// <summary>
        /// ClassInfo.xmlファイルの作成のみを行います。
        /// </summary>
        /// <returns>0:成功 -1:失敗 10:すでに存在</returns>
        private int CreateClassInfoXml()
        {
            int result = CodeSuccess;

            // An existing file is never overwritten here; only a missing one is created.
            if (!File.Exists(this.xmlPath))
            {
                // 対象のフォルダに ClassInfo.xmlファイルがなければ、
                // 空のファイル作成を行う。
                try
                {
                    // インデント付で空のClassInifoのノードを作る
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Indent = true;
                    settings.IndentChars = "\t"; // タブ文字
                    // Writes only the empty root element, giving AddClassInfoXml a document whose
                    // /ClassInfo node it can select.
                    using (XmlWriter writer = XmlWriter.Create(this.xmlPath, settings))
                    {
                        writer.WriteStartElement(StrRootClassInfo);
                        writer.WriteEndElement();
                        writer.Flush();
                        writer.Close();
                    }
                }
                catch (System.Exception e)
                {
                    this.errorMessage = e.Message;
                    result = CodeError;
                }
            }
            else
            {
                result = CodeAlreadyExist;
            }

            return result;
        }

        /// <summary>
        /// ClassInfo.xmlファイルに情報を一つ追加します。
        /// </summary>
        /// <param name="ClassNumber">クラスの番号（1始まりインデックス）</param>
        /// <param name="LayoutType">レイアウト情報（SideSmall…）</param>
        /// <param name="StartFileName">クラスの最初のファイル名。拡張子なし</param>
        /// <param name="EndFileName">クラスの最後のファイル名。拡張子なし</param>
        /// <returns></returns>
        public int AddClassInfoXml(int ClassNumber, string LayoutType, string StartFileName, string EndFileName)
        {
            int result = CodeSuccess;

            // Goes on both when the file was just created and when it already existed.
            if (CreateClassInfoXml() != CodeError)
            {
                try
                {
                    // 対象レイアウトの最大ページ数を取得する。
                    int totalPages = getTotalPage(LayoutType);

                    // 指定レイアウト情報の、指定番号のクラス情報があれば削除追加、なければ追加。
                    bool existLayoutType = false;
                    // Loads the whole file into a DOM so the layout and class nodes can be edited
                    // in place and written back.
                    XmlDocument document = new XmlDocument();
                    document.Load(xmlPath);

                    // 一行目のノード指定
                    XmlNode rootNode
                        = document.SelectSingleNode(string.Format(@"/{0}", StrRootClassInfo));

                    // Every Layout child whose type matches gets its page replaced by the fresh
                    // count; for example, with three SideSmall*.png files beside the XML, page
                    // becomes 3.
                    foreach (XmlNode node in rootNode.ChildNodes)
                    {
                        if (node.LocalName == StrElemLayout)
                        {
                            XmlElement elem = (XmlElement)node;
                            if (elem.GetAttribute(StrAttrType) == LayoutType)
                            {
                                if (elem.HasAttribute(StrAttrPage))
                                {
                                    // すでに存在する属性値は削除する。
                                    elem.RemoveAttribute(StrAttrPage);
                                }
                                // 新しい値を追加する。
                                elem.SetAttribute(StrAttrPage, totalPages.ToString());
                                // すでに存在する。
                                existLayoutType = true;
                            }
                        }
                    }

                    // A new layout is appended as the root's last child, with no classes yet.
                    if (!existLayoutType)
                    {
                        XmlElement layout = document.CreateElement(StrElemLayout);
                        layout.SetAttribute(StrAttrType, LayoutType);
                        layout.SetAttribute(StrAttrPage, totalPages.ToString());
                        // 一件追加。
                        rootNode.AppendChild(layout);
                    }

                    string strClassNumber = ClassNumber.ToString();

                    // Selects the first Layout with this type, which now exists either from the
                    // loop above or from the append; the type is placed inside single quotes in
                    // the XPath.
                    XmlNode layoutTypeNode
                        = document.SelectSingleNode(string.Format(@"/{0}/{1}[@{2}='{3}']",
                            StrRootClassInfo, StrElemLayout, StrAttrType, LayoutType));

                    if (layoutTypeNode != null)
                    {
                        foreach (XmlNode node in layoutTypeNode.ChildNodes)
                        {
                            if (node.LocalName == StrElemClass)
                            {
                                XmlElement elem = (XmlElement)node;
                                // Only the first Class with the same number is emptied of all its
                                // attributes; the emptied element stays in the tree, and the new
                                // one is appended after the rest.
                                if (elem.GetAttribute(StrAttrNumber) == strClassNumber)
                                {
                                    // クラス情報の属性はすべて無視。
                                    //すでに存在する属性値は削除する。
                                    elem.RemoveAllAttributes();
                                    break;
                                }
                            }
                        }

                        // Re-adding class 2 to a layout holding classes 1, 2 and 3 leaves an
                        // attribute-less element where 2 was and appends the new 2 last, so the
                        // layout still has three numbered classes.
                        XmlElement classElem = document.CreateElement(StrElemClass);
                        classElem.SetAttribute(StrAttrNumber, strClassNumber);
                        classElem.SetAttribute(StrAttrStartFile, StartFileName);
                        classElem.SetAttribute(StrAttrEndFile, EndFileName);
                        layoutTypeNode.AppendChild(classElem);
                    }

                    // 総クラス数もインクリメント。
                    string elementCount = string.Format("{0}",
                        layoutTypeNode.SelectNodes(string.Format("{0}[@{1}]", StrElemClass, StrAttrNumber)).Count);

                    // 総クラス数の更新
                    XmlElement rootElem = (XmlElement)rootNode;
                    // totalclasscount is taken from the count of numbered Class elements of the layout
                    // just updated and written on the root.
                    rootElem.RemoveAttribute(StrAttrTotalClassCount);
                    // For example, a layout with numbered classes 1 to 4 plus one emptied element
                    // gives totalclasscount 4, since the XPath counts only Class elements that
                    // have a number attribute.
                    rootElem.SetAttribute(StrAttrTotalClassCount, elementCount);

                    // ファイルに保存する。
                    XmlTextWriter writer = new XmlTextWriter(xmlPath, System.Text.Encoding.UTF8);
                    // Rewrites the whole file, indented and UTF-8 encoded, replacing what was
                    // there.
                    writer.Formatting = System.Xml.Formatting.Indented;
                    document.WriteContentTo(writer);
                    writer.Close();
                }
                catch (System.Exception e)
                {
                    // Load, XPath, parse and save failures all end here with CodeError and the
                    // message kept.
                    this.errorMessage = e.Message;
                    result = CodeError;
                }
            }

            return result;
        }

        /// <summary>
        /// 指定したレイアウトのページ数を返します
        /// </summary>
        /// <param name="layoutType">レイアウト情報のキー（SideSmall）</param>
        /// <returns></returns>
        private int getTotalPage(string layoutType)
        {
            // The search pattern treats layoutType as a file-name prefix in the XML's folder, so
            // SideSmall counts SideSmall01.png and SideSmall02.png alike, and a shorter type such
            // as Side also counts those files.
            int totalPage = 0;

            try
            {
                string targetPath = string.Format("{0}*.png", layoutType);
                totalPage = Directory.GetFiles(Path.GetDirectoryName(xmlPath), targetPath).Count();
            }
            catch (System.Exception e)
            {
                // On failure the count stays 0, and AddClassInfoXml writes that 0 as the page.
                this.errorMessage = e.Message;
            }

            return totalPage;
        }


        /// <summary>
        /// ClassInfo.xmlファイルを読み込みます。
        /// </summary>
        /// <returns>0:成功 -1:失敗</returns>
        private int Load()
        {
            // Starts as CodeError so that the early return and the exception path report failure;
            // only reading through to the end sets CodeSuccess.
            int result = CodeError;

            if (string.IsNullOrEmpty(this.xmlPath))
            {
                this.errorMessage = "xmlファイルが指定されていません。";
                return result;
            }

            // XML解析のための設定クラス
            XmlReaderSettings settings = new XmlReaderSettings();
            // Skipping whitespace and comments keeps the loop from stopping on text-only nodes
            // between elements.
            settings.IgnoreWhitespace = true; //空白のあるノードを無視<a> </a>
            settings.IgnoreComments = true; // コメントを無視

            XmlNodeType nType; //ノードタイプ
            // Index of the layout most recently added to the list; Class elements are attached to
            // it, and -1 means no layout is open, so Class elements before any Layout are ignored.
            int layoutIndex = -1; //レイアウト情報のインデックス
            try
            {
                using (XmlReader reader = XmlReader.Create(xmlPath, settings))
                {
                    while (reader.Read())
                    {
                        // タグの内容を判断
                        nType = reader.MoveToContent();
                        if (nType == XmlNodeType.Element) //エレメントの場合
                        {
                            // A Layout needs attributes and a page attribute that parses as an
                            // integer to be recorded; type may be null when its attribute is
                            // absent.
                            if (reader.HasAttributes && reader.LocalName == StrElemLayout)
                            {
                                string type = reader.GetAttribute(StrAttrType);
                                int page;
                                if (int.TryParse(reader.GetAttribute(StrAttrPage), out page))
                                {
                                    // 重複するキーは追加しない。
                                    bool exist = false;
                                    for (int index = 0; index < layoutTypeInfoList.Count; ++index)
                                    {
                                        // Checks every entry instead of stopping at the first
                                        // match; the first Layout with a given type wins, and
                                        // later duplicates are not added.
                                        exist |= (layoutTypeInfoList[index].LayoutType == type);
                                    }
                                    if (!exist)
                                    {
                                        layoutTypeInfoList.Add(new LayoutTypeInfo(type, page));
                                        layoutIndex = layoutTypeInfoList.Count - 1;
                                    }
                                }
                            }
                            else if (reader.HasAttributes && reader.LocalName == StrElemClass)
                            {
                                string strNumber = reader.GetAttribute(StrAttrNumber);
                                int number;
                                string startFile = reader.GetAttribute(StrAttrStartFile);
                                string endFile = reader.GetAttribute(StrAttrEndFile);
                                // A Class needs an integer number and an open layout; the start
                                // and end file names may be null when their attributes are absent.
                                if (int.TryParse(strNumber, out number) && layoutIndex >= 0
                                    && layoutIndex < layoutTypeInfoList.Count)
                                {
                                    // 重複するキーは追加しない。
                                    bool exist = false;
                                    for (int index = 0; index < layoutTypeInfoList[layoutIndex].FileInfo.Count; ++index)
                                    {
                                        // As with layouts, the first Class with a given number is
                                        // kept and later ones are dropped.
                                        exist |= (layoutTypeInfoList[layoutIndex].FileInfo[index].ClassNumber == number);
                                    }
                                    if (!exist)
                                    {
                                        layoutTypeInfoList[layoutIndex].FileInfo.Add(
                                            new ImageFileInfo(number, startFile, endFile));
                                    }
                                }
                            }
                            // ルートノードに総クラス数を取得する。
                            else if (reader.LocalName == StrRootClassInfo)
                            {
                                // The root's totalclasscount is the only source of
                                // totalClassCount; if it is absent or not an integer, the value
                                // stays 0.
                                string strValue = reader.GetAttribute(StrAttrTotalClassCount);
                                int value;
                                if (int.TryParse(strValue, out value))
                                {
                                    totalClassCount = value;
                                }
                            }
                        }
                        else if (nType == XmlNodeType.EndElement)//終了タグの場合
                        {
                            if (reader.HasAttributes && reader.LocalName == StrElemLayout)
                            {
                                layoutIndex = -1;
                            }
                        }
                    }
                    reader.Close();
                }

                // Reached after reading to the end, even when the file held no layouts.
                result = CodeSuccess;
            }
            catch (System.Exception e)
            {
                this.errorMessage = e.Message;
            }

            return result;
        }

        /// <summary>
        /// クラスの総数を返します。
        /// </summary>
        /// <returns>クラスの総数</returns>
        public int GetTotalClassCount()
        {
            return this.totalClassCount;
        }

        /// <summary>
        /// ページ数を返します。
        /// </summary>
        /// <param name="LayoutType">レイアウト情報のキー（SideSmall）</param>
        /// <returns>ページ数（見つからなかった場合は0）</returns>
        public int GetPage(string LayoutType)
        {
            int pageCount = 0;

            // Guards against the list being null or empty, as on instances built without
            // IsLoading, and against an empty key.
            if (layoutTypeInfoList != null && layoutTypeInfoList.Count > 0 && !string.IsNullOrEmpty(LayoutType))
            {
                try
                {
                    // An unknown layout makes Find return null, and the resulting exception is
                    // swallowed so the method returns 0.
                    pageCount = findLayoutTypeInfo(layoutTypeInfoList, LayoutType).Page;
                }
                catch { }
            }

            return pageCount;
        }

        /// <summary>
        /// 最初のクラスの先頭ファイル名を返します。
        /// </summary>
        /// <param name="LayoutType">レイアウト情報のキー（SideSmall）</param>
        /// <returns>先頭のファイル名（左右なし 00_01_Left.pngの00_01）</returns>
        public string GetStartFile(string LayoutType)
        {
            // Always looks at class 1, so a layout without a class numbered 1 yields an empty
            // string.
            return getFileAux(LayoutType, true);
        }

        /// <summary>
        /// 指定クラスの先頭ファイル名を返します。
        /// </summary>
        /// <param name="LayoutType">レイアウト情報のキー（SideSmall）</param>
        /// <param name="ClassNumber">クラスの番号（1始まりインデックス）</param>
        /// <returns>先頭のファイル名（左右なし 00_01_Left.pngの00_01）</returns>
        public string GetStartFile(string LayoutType, int ClassNumber)
        {
            return getFileAux(LayoutType, ClassNumber, true);
        }

        /// <summary>
        /// 最後のクラスの最後のファイル名を返します。
        /// </summary>
        /// <param name="LayoutType">レイアウト情報のキー（SideSmall）</param>
        /// <returns>最後のファイル名（左右なし 00_01_Left.pngの00_01）</returns>
        public string GetEndFile(string LayoutType)
        {
            // Looks up the class numbered totalClassCount, which comes from the root attribute
            // rather than from this layout's own classes.
            return getFileAux(LayoutType, false);
        }

        /// <summary>
        /// 指定クラスの最後のファイル名を返します。
        /// </summary>
        /// <param name="LayoutType">レイアウト情報のキー（SideSmall）</param>
        /// <param name="ClassNumber">クラスの番号（1始まりインデックス）</param>
        /// <returns>最後のファイル名（左右なし 00_01_Left.pngの00_01）</returns>
        public string GetEndFile(string LayoutType, int ClassNumber)
        {
            return getFileAux(LayoutType, ClassNumber, false);
        }

        /// <summary>
        /// Shared by the single-argument getters: class 1 for the start and class totalClassCount
        /// for the end; any miss or null along the way ends in the catch and an empty string.
        /// </summary>
        private string getFileAux(string layoutType, bool bStart)
        {
            string file = "";

            try
            {
                if (!string.IsNullOrEmpty(layoutType) && layoutTypeInfoList.Count > 0)
                {
                    var layoutTypeInfo = findLayoutTypeInfo(layoutTypeInfoList, layoutType);
                    if (layoutTypeInfo.FileInfo.Count > 0)
                    {
                        if (bStart)
                        {
                            file = findImageFileInfo(layoutTypeInfo.FileInfo, 1).StartFileName;
                        }
                        else
                        {
                            // Example: with totalclasscount=5 this returns the endfile of class 5
                            // in the given layout, or an empty string if that layout has no class
                            // 5.
                            file = findImageFileInfo(layoutTypeInfo.FileInfo, totalClassCount).EndFileName;
                        }
                    }
                }
            }
            catch { }

            return file;
        }

        /// <summary>
        /// Same lookup for an explicit class number; bStart chooses startfile or endfile.
        /// </summary>
        private string getFileAux(string layoutType, int classNumber, bool bStart)
        {
            string file = "";

            try
            {
                if (!string.IsNullOrEmpty(layoutType) && layoutTypeInfoList.Count > 0)
                {
                    var layoutTypeInfo = findLayoutTypeInfo(layoutTypeInfoList, layoutType);
                    if (layoutTypeInfo.FileInfo.Count > 0)
                    {

                        var fileInfo = findImageFileInfo(layoutTypeInfo.FileInfo, classNumber);
                        // A missing class gives a null fileInfo, and the exception from reading it
                        // is caught, so an empty string is returned.
                        file = bStart ? fileInfo.StartFileName : fileInfo.EndFileName;
                    }
                }
            }
            catch { }

            return file;
        }

        LayoutTypeInfo findLayoutTypeInfo(List<LayoutTypeInfo> layoutTypeInfoList, string layoutType)
        {
            // Returns the first layout whose type is exactly equal, or null.
            return layoutTypeInfoList.Find((info) => info.LayoutType == layoutType);
        }

        ImageFileInfo findImageFileInfo(List<ImageFileInfo> imageFileInfoList, int classNumber)
        {
            // Returns the first entry with that class number, or null.
            return imageFileInfoList.Find((info) => info.ClassNumber == classNumber);
        }
    }
}
