/*
 * Gathers the program's fixed names and numbers: folder and file names, extensions, media file
 * tags, XML element and attribute names, attribute values and XPath strings, plus two enums for
 * start mode and subject type. Apart from one method returning a fixed message, every member is a
 * constant, an enum or a struct holding only such members, so the structs only group names. Const
 * values are copied into calling code at compile time, so a change here reaches another assembly
 * only once it is rebuilt. Several constants share a value, and XML names are case-sensitive, so
 * each string must stay exactly as written.
 */
using System;
using System.IO;

namespace Dorlania.CYTETEC.Presentation
{
    public static partial class ConstMembers
    {
        /// <summary>
        /// Adobe社のFLASH強制アンインストールの表示メッセージを取得
        /// </summary>
        /// <returns>文字列</returns>
        public static string GetFlashUninstallMessage()
        {
            // The text is a single literal, so every call returns an identical, interned string
            // regardless of any state.
            string Message = "2020年12月末の Adobe® Flash® Player サポート終了に伴い、このコンテンツはご利用いただけなくなりました。";
            return Message;
        }

        /// <summary>
        /// PresentationFrameで使用する値です
        /// </summary>
        public struct SystemDefaultValueList
        {
            // インストールディレクトリが見つからなかった時の初期パス
            public const string InstallPath = "../../";

            // データディレクトリが見つからなかった時の初期パス
            public const string DataPath = "../../Data";

            // プレゼンデータのフォルダ名
            public const string DorlaniaDirectoryName = "例示プレゼンテーションデータ";

            // ユーザのトップディレクトリ名
            public const string TopDirectoryName = "Dorlania";

            // データディレクトリのフォルダ名
            public const string DataDirectoryName = "Data";

            // ノートディレクトリのフォルダ名
            public const string NoteDirectoryName = "note";
            
            // 「めくる機能」ディレクトリのフォルダ名
            public const string PaperDirectory = "book";

            // コンテンツディレクトリのフォルダ名
            public const string ContentDirectoryName = "Content";

            // プレゼンディレクトリのフォルダ名
            public const string PresenDirectoryName = "Presen";

            // プリントディレクトリのフォルダ名
            public const string PrinTDirectoryName = "PrinTImage";

            // キャプチャディレクトリのフォルダ名
            public const string CapturesDirectoryName = "Captures";

            /// <summary>
            /// 資料のフォルダ名
            /// </summary>
            public const string Material = "material";

            /// <summary>
            /// 資料のフォルダ名
            /// </summary>
            public const string MaterialData = "data";

            /// <summary>
            /// プレビューのフォルダ名
            /// </summary>
            public const string MaterialPreview = "preview";

            // Stgg.exeの名前(パス)
            public const string StggExePath = "Stgg.exe";

            // 印刷リンクを開くパス相対パス
            public const string PrintLinkPath = "link\\PrintCreator";

            // プレゼンリンクを開くパス相対パス
            public const string PresenLinkPath = "link\\Presentation";

            // リンクディレクトリリストファイル名
            public const string AddPresenLinkDirListFile = "AddPresenLinkDirList.xml";

            // オリジナル板書ディレクトリ
            public const string OriginalBoardDirectory = "OriginalBoard";

            // オリジナル板書画像ディレクトリ
            public const string OriginalBoardImageDirectory = "Document";

            // オリジナル板書作業ディレクトリ
            public const string OriginalBoardWorkDirectory = "work";

            // オリジナル板書一時ディレクトリ
            public const string OriginalBoardTempDirectory = "temp";

            // 共用ディレクトリ
            public const string CommonDirectory = "common";

            // 「めくる機能」ファイルのパスワード
            public const string PaperPassword = "PASSWORD_PLACEHOLDER";

            // 出現なぞぺーのファイルパスワード
            public const string SobsPassword = "PASSWORD_PLACEHOLDER";

            // クラスの初期名
            public const string newClassName = "新しいクラス";

            // フォルダの初期名
            public const string newDirectoryName = "新しいフォルダー";

            // 全クラス共通
            public const string ClassCommonName = "(全クラス共通)";
            /// <summary>
            /// Folder name behind ClassCommonName: the display text and this folder name differ
            /// entirely, so neither can be derived from the other and both constants are needed
            /// when mapping between them.
            /// </summary>
            public const string ClassCommonDirectoryName = "class0";
            /// <summary>
            /// Holds no path separator, unlike TemplateIndexXml or PrintLinkPath, which embed a
            /// backslash, so it names a single folder level.
            /// </summary>
            public const string ClassImportDirectoryName = "ImportData";
            /// <summary>
            /// Same shape as ImportData: one folder level in mixed case; Windows file systems
            /// ignore the case on lookup, but string comparisons in code do not.
            /// </summary>
            public const string ClassBackupDirectoryName = "BackupData";

            // エラーディレクトリのフォルダ名
            public const string ErrorDirectory = "Error";

            // 作業ディレクトリ名
            public const string TempWorkDirectoryName = "Temp";

            // テンプレートのindex.xmlパス
            public const string TemplateIndexXml = @"Template\index.xml";

            // ダウンロードしたPNG画像を格納したディレクトリ名
            public const string PngsDirectoryName = "PngImages";

            // キャプチャー枚数一覧画面のリソース名
            public const string CaptureListImagesResourceName = "CaptureImagesList.png";

            // キャプチャー最大取得数
            public const int MaxCaptures = 20;

            // 最大クラス数は1000クラス
            public const int MaxClassNo = 1000;

            // クラス名最大番号
            public const int MaxClassNameNo = 1000;

            // クラスメニューのスタイル
            public const string ReadOnlyMenuStyle = "BorderReadOnlyMenuStyle";

            // クラスメニュー内セットボタンのスタイル
            public const string ReadOnlyButtonStyle = "ReadOnlyButtonStyle";

            // クラスメニュー内トグルボタンのスタイル
            public const string ReadOnlyToggleButtonStyle = "ReadOnlyToggleButtonStyle";

            // クラスメニュー内リピートボタンのスタイル
            public const string ReadOnlyRepeatButtonStyle = "ReadOnlyRepeatButtonStyle";

            // プレゼンメニューの下線スタイル
            public const string MainUnderLineStyle = "BorderMainUnderLineStyle";

            // クラスメニューの下線スタイル
            public const string ReadOnlyMenuUnderLineStyle = "BorderReadOnlyMainUnderLineStyle";

            // クラスメニュー内画像ボタンのスタイル | カラーセレクタ用
            public const string ReadOnlyEllipseButtonStyle = "ReadOnlyEllipseButtonStyle";

            // テストxmlのexe名
            public const string TmExeName = "cytetec_test";

            // テストxmlのexe相対パス
            public const string TmExePath = @"../Test/" + TmExeName + ".exe";

            // ぺージ番号の最小値
            public const int PageMinNo = -1000;

            // 最大コンテンツ復帰数
            public const int MaxReturnCount = 50;

            // 既定のメニューバー横幅
            public const double DefaultMenuWidth = 150.0;

            // メニューバー外周余白(左右)
            public const double MenuMarginX = 10.0;

            // メニューバー外周余白(上下)
            public const double MenuMarginY = 10.0;

            // 既定の太さ
            public const int Weight = 2;

            // 既定の大きさ
            public const int Size = 1;

            // 既定の線色
            public const string Color = "0x000000";

            // クラス名文字列の最大長
            public const int MaxClassNameLength = 50;

            // DBFlashLoaderの既定サイズ
            public struct DefaultContentSize
            {
                /// <summary>
                /// The content default is 770 by 580; compared with LoaderStageSize below it is 70
                /// wider and 80 taller.
                /// </summary>
                public const double Width = 770.0;
                /// <summary>
                /// Equals SubWindowMinSize.Height (580); the two stay equal only while both
                /// literals are edited together.
                /// </summary>
                public const double Height = 580.0;
            }

            // デフォルトのDPI
            public const double DefaultDpi = 96.0;

            /// <summary>
            /// FlashLoaderの表示領域サイズ
            /// </summary>
            public struct LoaderStageSize
            {
                /// <summary>
                /// The stage ratio 700/500 is 1.4, against 770/580 of about 1.33 for
                /// DefaultContentSize, so scaling one box into the other cannot match both width
                /// and height at once.
                /// </summary>
                public const double Width    = 700.0;
                public const double Height = 500.0;
            }

            // メディアファイルの解説タグ名
            public const string ExplanationTag = @"_k";

            /// <summary>
            /// 板書画像とコンテンツぺージのページ変更方向
            /// </summary>
            public enum PageMove 
            { 
                /// <summary>
                /// BACK and FORWARD are -1 and +1, so casting either to int gives a signed page
                /// step; the same does not hold for NEXT or NONE.
                /// </summary>
                BACK = -1, 
                /// <summary>
                /// Zero, so default(PageMove) and any unassigned PageMove field read as NEXT, not
                /// NONE.
                /// </summary>
                NEXT = 0,
                FORWARD = 1,
                /// <summary>
                /// NONE is 2, not the zero value, so it has to be assigned explicitly wherever no
                /// move is meant.
                /// </summary>
                NONE = 2
            };

            /// <summary>
            /// サイズを決める
            /// </summary>
            public struct SubWindowMinSize
            {
                /// <summary>
                /// 500 wide, which is 270 less than DefaultContentSize.Width; the height repeats
                /// the 580 used there.
                /// </summary>
                public const double Width = 500.0;
                public const double Height = 580.0;
            }

            // 一問一答フォルダ名p
            public const string OnlyOneProblemTitle = "問題板書";
            // 一問一答のメニュー名
            public const string OnlyOneProblemMenuTitle = "問題板書";

            /// <summary>
            /// ファイルタグ
            /// </summary>
            public struct OnlyOneProblemTagName
            {
                // 解答
                public const string Answer = "_A";

                // ちょいヒント
                public const string Hint = "_H";

                // 解説
                public const string Explanation = "_E";

                // 解説動画
                public const string ExplanationMovie = "_M";
            }

            /// <summary>
            /// 利用する拡張子です
            /// </summary>
            public const string SobsExtension = ".sobs";
            /// <summary>
            /// Same value as ExeName.BoardMediaFile; the two names are interchangeable by value, so
            /// a switch cannot use both as case labels.
            /// </summary>
            public const string SwfExtension = ".swf";
            /// <summary>
            /// Extensions here keep the leading dot, as Path.GetExtension returns them, so results
            /// compare directly; default string equality is case-sensitive, so ".PBNS" would not
            /// match.
            /// </summary>
            public const string PbnsExtension = ".pbns";

            /// <summary>
            /// 画像取得に利用するタグ名
            /// tmxから.pngファイルを生成する際に利用します
            /// </summary>
            public struct TmxImageMode
            {
                // 板書
                public const string Block = "Block";

                // 問題
                public const string Problem = "Problem";

                //　解答
                public const string Answer = "Answer";

                /// <summary>
                /// Each TmxImageMode value equals its member name, so nameof(TM) and the constant
                /// give the same text.
                /// </summary>
                public const string TM = "TM";
            }

            //印刷データを作成するタグ名
            public struct PrinTImageMode
            {
                // whole
                public const string Whole = "Whole";

                // question
                public const string Q = "Q";

                // question&answer
                public const string QA = "QA";

                // question&item
                public const string QE = "QE";

                // item
                public const string E = "E";

                // board
                public const string DB = "PC";
            }

            /// <summary>
            /// 翻訳パッケージで使用している定数
            /// </summary>
            public const string TranslationEventText = "event:";
            /// <summary>
            /// Square brackets need no escaping in XML text or attributes, unlike angle brackets,
            /// so this four-character marker stays literal in stored data.
            /// </summary>
            public const string TranslationNewLine = "[BR]";
            /// <summary>
            /// Upper case with a leading underscore, unlike the lower-case tags in FileTagName;
            /// ordinal comparisons treat "_yaku" as a different string.
            /// </summary>
            public const string TranslationPrefix = "_YAKU";

            /// <summary>
            /// スペル生成パッケージで使用している定数
            /// </summary>
            public const string SpelledOutfix = "_KAKI";
        }

        /// <summary>
        /// プレゼンに関わるファイル名を記載
        /// </summary>
        public struct SystemFileList
        {
            // システム設定ファイル
            public const string SystemConfigFile = "config.xml";

            // ロックファイル
            public const string lockFile = "lock.dat";

            // エラーログファイル
            public const string ErrorLogFile = "error.log";

            // 保存モードを保存するファイル名
            public const string saveInfoFile = "saveinfo.xml";

            // DBCommon.dllのファイル名
            public const string DBCommonDllFile = "DBCommon.dll";

            // DataInformation.dllのファイル名
            public const string DataInformationDllFile = "DataInformation.dll";

            // Interop.ShockwaveFlashObjects.dllのファイル名
            public const string InteropDllFile = "Interop.ShockwaveFlashObjects.dll";

            // AxInterop.ShockwaveFlashObjects.dllのファイル名
            public const string AxInteropDllFile = "AxInterop.ShockwaveFlashObjects.dll";

            // FlashLoader.dllのファイル名
            public const string FlashLoaderDllFile = "FlashLoader.dll";

            // ImageCopier.dllのファイル名
            public const string ImageCopierDllFile = "ImageCopier.dll";

            // SprOperator.dllのファイル名
            public const string SprOperator        = "SprOperator.dll";

            /// <summary>
            /// DotNetZipのファイル名
            /// </summary>
            public const string IonicZipDllFile = "Ionic.Zip.dll";

            /// <summary>
            /// 正誤判定ライブラリのファイル名
            /// </summary>
            public const string JudgeInfoLibDllFile = "JudgeInfoLib.dll";

            // 教師情報ライブラリのファイル名
            public const string CYTETECInstallInfoDllFile = "CYTETECInstallInfo.dll";

            // スクロールバーのファイル名
            public const string FlashVScrollFile = "VScroll_Loader.swf";

            // クラスリストファイル名
            public const string ClassListFile = "classlist.xml";

            // データファイル名
            public const string SaveDataFile = "Data.xml";

            // 「めくる機能」ディレクトリ内のファイル一覧(画像含む)を管理しているファイル名
            public const string PaperDataFile = "book.zip";

            // 「めくる機能」画像を管理しているファイル名
            public const string PaperImageDataFile = "book.zip";

            // 「めくる機能 画像」画像IDを管理しているファイル名
            public const string PaperImageConfigFile = "booki.xml";

            // インデックスファイル名
            public const string IndexFile = "index_presen.xml";

            // ブックマークファイル名
            public const string BookmarkFile = "bookmark.xml";

            // リストファイル名
            public const string FilelistFile = "book.xml";

            // リンクリストファイル名
            public const string LinkListFile = "linklist.xml";

            // 資料リストファイル名
            public const string MaterialFile = "material.xml";

            // 資料カテゴリリストファイル名
            public const string MaterialCategoryFile = "materialcategory.xml";

            // スタンプファイル名
            public const string StampFile = "stamp.xml";

            // マイコレクションファイル名
            public const string MyCollectionFile = "mycollection.xml";

            // プレゼン+すべてのファイルのリストファイル名
            public const string PresenAllPackageListFile = "presentation.xml";

            // インストールパッケージの情報一覧ファイル名
            public const string InstallPackageListFile = "inst_package.xml";

            // TextViewファイル名
            public const string TextViewFile = "TextView.swf";

            // TextViewVerticalファイル名
            public const string TextViewVerticalFile = "TextViewVertical.swf";

            // FontView.swfファイル名
            public const string fontSwfFile = "fonts.swf";

            // FlashCard.swfファイル名
            public const string FlashCardFile = "FlashCard.swf";

            // 挿入図形情報保存ファイル名
            public const string OriginalBoardObjectXmlFile = "ObjectData.xml";

            // プレゼン起動情報(全プロファイル_ユーザ共通)
            public const string CytetecDataIniFile = "CytetecData.ini";

            // 「なげなわツール」利用機能制限用XMLファイル
            public const string EnablePresenCaptureXmlFile = "EnablePresenCapture.xml";

            /// <summary>
            /// ユーザカスタマイズツールの情報を記録したファイルのファイル名
            /// </summary>
            public const string CustomToolXmlFile = "presentools.xml";
        }

        /// <summary>
        /// プレゼン起動モード定義 
        /// 1.リンクから起動 / 2.プレゼンから起動
        /// </summary>
        public enum StartMode
        {
            /// <summary>
            /// No explicit values, so LinkMode is 0, PresentationMode is 1 and LinkAndPaintMode is 2.
            /// Inserting a member renumbers later ones.
            /// </summary>
            LinkMode,         
            /// <summary>
            /// Being 0, LinkMode is also default(StartMode), which an unassigned field of this type
            /// holds.
            /// </summary>
            PresentationMode,
            /// <summary>
            /// Highest defined value, 2; casting 3 to StartMode succeeds without error, and only
            /// Enum.IsDefined rejects it.
            /// </summary>
            LinkAndPaintMode
        };

        /// <summary>
        /// プレゼン起動パターン定義
        /// 1.算数or理科 / 2.英語 / 3.言語
        /// </summary>
        public enum StartType
        {
            /// <summary>
            /// Implicit values 0 to 4 in this order. New members belong at the end so existing
            /// numbers stay the same.
            /// </summary>
            MathAndScience,
            /// <summary>
            /// StartType has no separate Math and Science members, while SubjectName below keeps
            /// "MATH" and "SCIENCE" apart, so any mapping from SubjectName to StartType is
            /// many-to-one for those two.
            /// </summary>
            English,
            Japanese,
            Social,
            /// <summary>
            /// None is 4, not 0, so default(StartType) is MathAndScience; code that needs "no type"
            /// has to assign None explicitly.
            /// </summary>
            None
        };

        /// <summary>
        /// 教科の名称を定義
        /// </summary>
        public struct SubjectName
        {
            /// <summary>
            /// 算数
            /// </summary>
            public const string Math = "MATH";

            /// <summary>
            /// 理科
            /// </summary>
            public const string Science = "SCIENCE";

            /// <summary>
            /// 英語
            /// </summary>
            public const string English = "ENGLISH";

            /// <summary>
            /// 国語
            /// </summary>
            public const string Japanese = "JAPANESE";

            /// <summary>
            /// 社会
            /// </summary>
            public const string Social = "SOCIAL";
        }

        /// <summary>
        /// 利用するファイルの拡張子を定義
        /// </summary>
        public struct ExeName
        {
            // 音声ファイル
            public const string SoundMediaFile = ".wma";

            // 音声ファイル(MP3)
            public const string SoundMediaMP3File = ".mp3";

            // 板書ファイル
            public const string BoardMediaFile = ".swf";

            // スライドショーファイル
            public const string SlideShowFile = ".xml";

            // HTMLスライドショーファイル
            public const string HtmlSlideShowFile = ".dat";

            // 設定ファイル
            public const string SettingFile = ".xml";

            // PNG画像ファイル
            public const string PngFile = ".png";

            // 独自形式のPNG画像ファイル
            public const string CytetecPngFile = ".stpg";

            // 解説動画ファイル
            public const string ExplanationMovieFile = ".mp4";

            // Wordファイル
            public const string WordFile = ".doc";

            // 一太郎ファイル
            public const string TaroFile = ".jtd";

            // HTMLファイル
            public const string HtmlFile = ".html";

            // JavaScriptファイル
            public const string JSFile = ".js";
        }

        /// <summary>
        /// メディアファイル名に付与するタグを定義
        /// </summary>
        public struct FileTagName
        {
            /// <summary>
            /// Every tag here starts with an underscore; most are three characters and the last two
            /// are four. EndsWith("_sl") matches "x_sl" but not "x_sl.wma", so a tag test on a file
            /// name needs the extension removed first.
            /// </summary>
            public const string PhraseTag = "_ph";
            /// <summary>
            /// "_sl" lines up by name with XmlElementName.Slowertime ("slower") and "_fa" with
            /// Fastertime; the tags and element names are separate literals and do not follow each
            /// other.
            /// </summary>
            public const string SlowerTag = "_sl";
            public const string FasterTag = "_fa";
            public const string PauseTag = "_pa";
            public const string DialogTag = "_di";
            public const string ScriptTag = "_sc";
            public const string QuestionTag = "_qu";
            /// <summary>
            /// "_an" differs from OnlyOneProblemTagName.Answer ("_A") by case and length; an
            /// ordinal test keeps them apart, but a case-insensitive Contains("_A") also finds
            /// "_an".
            /// </summary>
            public const string AnswerTag = "_an";
            /// <summary>
            /// Two letters after the underscore, unlike the three-letter "jpn" element name and the
            /// upper-case "JAPANESE" subject name.
            /// </summary>
            public const string JapaneseTag = "_ja";
            /// <summary>
            /// Four characters, so removing a tag by its Length drops 4 characters here, against 3
            /// for the tags above.
            /// </summary>
            public const string Media2ndTag = "_2nd";
            public const string Media3rdTag = "_3rd";
        }

        /// <summary>
        /// インストールパッケージ情報ファイルの属性名を定義
        /// </summary>
        public struct InstPackageXml
        {
            /// <summary>
            /// Capital I: XML attribute names are case-sensitive, so "Id" and XmlAttributeName.Id
            /// ("id") name different attributes and cannot stand in for each other.
            /// </summary>
            public const string AttrId = "Id";
            /// <summary>
            /// Only the attribute name is fixed here; the format of the date text is not set by
            /// this constant.
            /// </summary>
            public const string AttrDate = "Date";
        }

        /// <summary>
        /// 漢文で利用するタグ名を定義
        /// </summary>
        public struct KanbunTagName
        {
            // 訓点
            public const string Kunten = "kun";

            // 文字サイズ(小)
            public const string FontSmall = "s";

            // 文字サイズ(中)
            public const string FontMedium = "m";

            // 文字サイズ(大)
            public const string FontLarge = "l";
        }

        /// <summary>
        /// XMLファイルを作成する際に使用する要素名を定義()
        /// </summary>
        public struct XmlElementName
        {
            /// <summary>
            /// プレゼンテーション
            /// </summary>
#pragma warning disable 108
            public const string Presentation  = "presentation";
#pragma warning restore 108
            /// <summary>
            /// データ格納ディレクトリ
            /// </summary>
            public const string SaveDataPath  = "savedata";

            /// <summary>
            /// クラス
            /// </summary>
            public const string Class         = "class";

            /// <summary>
            /// クラスリスト
            /// </summary>
            public const string Classes       = "classes";

            /// <summary>
            /// 板書画像の情報
            /// </summary>
            public const string Index         = "index";

            /// <summary>
            /// ぺージ
            /// </summary>
            public const string Book          = "book";

            /// <summary>
            /// ぺージリスト
            /// </summary>
            public const string Books         = "books";

            /// <summary>
            /// 1ページ
            /// </summary>
            public const string Page          = "page";

            /// <summary>
            /// Same string as XmlAttributeName.BookInfo; XML allows an element and an attribute to
            /// share a name, so either constant writes the same text but in a different role.
            /// </summary>
            public const string BookInfo      = "bookinfo";

            /// <summary>
            /// Likewise equal to XmlAttributeName.BookId ("bookid").
            /// </summary>
            public const string BookId        = "bookid";

            // 板書スライドショーのオブジェクト生成、採点、板書スライドショーのログの座標のタグ名
            public const string SX            = "sx";
            /// <summary>
            /// SX, SY, EX and EY are four lower-case two-letter names used together under the
            /// comment above; writer and reader must agree on this exact case.
            /// </summary>
            public const string SY            = "sy";
            public const string EX            = "ex";
            public const string EY            = "ey";

            /// <summary>
            /// ポリゴン(MyCollection)
            /// </summary>
            public const string Polygon       = "polygon";

            /// <summary>
            /// マイコレクションの情報である事を宣言
            /// </summary>
            public const string MyCollection  = "mycollection";

            /// <summary>
            /// ディレクトリ
            /// </summary>
            public const string Directory     = "directory";

            /// <summary>
            /// アイテム
            /// </summary>
            public const string Item          = "item";

            /// <summary>
            /// ノートキャンバスの表示or非表示
            /// </summary>
            public const string NoteGrid = "gridvisible";

            /// <summary>
            /// 画像ファイル
            /// </summary>
            public const string Images        = "images";

            /// <summary>
            /// 画像ファイル
            /// </summary>
            public const string Image         = "image";

            /// <summary>
            /// 資料のカテゴリ
            /// </summary>
            public const string Materials     = "materials";

            /// <summary>
            /// 資料のファイル
            /// </summary>
            public const string Material      = "material";

            /// <summary>
            /// ブックマーク
            /// </summary>
            public const string Bookmark      = "bookmark";

            /// <summary>
            /// ブックマークのリスト
            /// </summary>
            public const string Bookmarks     = "bookmarks";

            /// <summary>
            /// 保存されている資料のカテゴリリスト
            /// </summary>
            public const string Categories   = "categories";

            /// <summary>
            /// 保存されている資料のカテゴリ
            /// </summary>
            public const string Category     = "category";

            /// <summary>
            /// シリーズ
            /// </summary>
            public const string Series       = "series";

            /// <summary>
            /// 保存されている資料のリスト
            /// </summary>
            public const string Packages      = "packages";

            /// <summary>
            /// 保存されている資料
            /// </summary>
            public const string Package      = "package";
            
            // リンクのリレーションパターンで2つ以上乗っているものに使用
            public const string Relatedpages  = "relatedpages";

            // リンクのリレーションパターンで上記以外に使用
            public const string Relatedpage  = "relatedpage";

            //ステータス
            public const string Status  = "status";

            // 何なのか
            public const string Kind          = "kind";

            // リンク
            public const string Links         = "links";
            
            // リンク
            public const string Link          = "link";

            // 広げる(追加板書)
            public const string AdditionalBoard = "additionalboard";

            // 隠す(素点板書)
            public const string DorlaniaBlind      = "sukenblind";

            /// <summary>
            /// All lower case, unlike BottomSlideMenuOpen and GPURendering further down, which keep
            /// capitals; XML lookups compare names exactly, so each must be used as written.
            /// </summary>
            public const string MenuBar         = "menubar";

            public const string ClassWindow     = "classwindow";

            // 教科書
            public const string TextSize        = "textsize";

            /// <summary>
            /// The stored value is "tleading", not the member name in lower case, and
            /// XmlAttributeName.TextLeading uses "textLeading" as its attribute name, so the
            /// element and the attribute for leading carry different names.
            /// </summary>
            public const string TextLeading     = "tleading";

            /// <summary>
            /// The stored text is exactly "ticaltextsize"; data written with this element can be
            /// read back only while the constant keeps that exact value.
            /// </summary>
            public const string VerticalTextSize    = "ticaltextsize";

            /// <summary>
            /// Unlike VerticalTextSize, this value is the member name in lower case.
            /// </summary>
            public const string VerticalTextLeading = "verticaltextleading";

            /// <summary>
            /// Lower-case joined words, as in TextSize ("textsize"); XmlAttributeName.TextSize uses
            /// the same "textsize" text as an attribute name.
            /// </summary>
            public const string KanbunTextSize  = "kanbuntextsize";

            public const string KanbunKunten    = "kanbunkunten";

            // 教科書(教師)
            /// <summary>
            /// 選択している行の文字色
            /// </summary>
            public const string SelectedColor = "selectedcolor";

            /// <summary>
            /// 教科書の色モード
            /// </summary>
            public const string ColorMode = "colormode";

            /// <summary>
            /// ツールチップの表示非表示
            /// </summary>
            public const string IsToolTipHidden = "isToolTipHidden";

            /// <summary>
            /// マウスカーソルの表示非表示
            /// </summary>
            public const string IsMouseCursorHidden = "isMouseCursorHidden";

            // 教科書
            public const string English       = "eng";

            /// <summary>
            /// Three-letter code, spelled differently from SubjectName.Japanese ("JAPANESE") and
            /// FileTagName.JapaneseTag ("_ja"); none of these strings can be swapped for another.
            /// </summary>
            public const string Japanese      = "jpn";

            public const string Paragraph      = "paragraph";

            public const string Sentence      = "sentence";

            /// <summary>
            /// Same text as Phrasetime below ("phrase"), so the two constants are indistinguishable
            /// at run time and cannot both be case labels in one switch.
            /// </summary>
            public const string Phrase        = "phrase";

            public const string Word          = "word";

            /// <summary>
            /// Equal to XmlAttributeValue.TextView; here it is an element name, there an attribute
            /// value.
            /// </summary>
            public const string TextView      = "textview";

            /// <summary>
            /// Element name "text"; XmlFlashCardXPathList.TextPath spells "textdata/text" out as
            /// its own literal, so renaming here would not change that path.
            /// </summary>
            public const string Text          = "text";

            public const string Time          = "time";

            /// <summary>
            /// Same string as XmlFlashCardXPathList.TextdataPath, which is also a separate literal.
            /// </summary>
            public const string TextData      = "textdata";

            /// <summary>
            /// The timing names slower, normal, faster, phrase, second and third sit side by side;
            /// all but normal have a FileTagName tag with a matching stem (_sl, _fa, _ph, _2nd,
            /// _3rd).
            /// </summary>
            public const string Slowertime     = "slower";

            /// <summary>
            /// "normal" has no counterpart among the FileTagName tags.
            /// </summary>
            public const string Normaltime     = "normal";

            public const string Fastertime     = "faster";

            public const string Phrasetime     = "phrase";

            public const string Secondtime     = "second";

            public const string Thirdtime      = "third";

            /// <summary>
            /// 教科
            /// </summary>
            public const string Subject      = "subject";

            /// <summary>
            /// スタンプのファイル情報
            /// </summary>
            public const string Stamp      = "stamp";

            /// <summary>
            /// PaletteのリンクリストのXMLオブジェクト名
            /// </summary>
            public const string LinkDirs = "linkdirs";

            /// <summary>
            /// Paletteのリンクリストのリンク先オブジェクト名
            /// </summary>
            public const string LinkDir = "linkdir";

            /// <summary>
            /// クラスウィンドウメニューの開閉状態
            /// </summary>
            public const string BottomSlideMenuOpen = "BottomSlideMenuOpen";

            /// <summary>
            /// 画像のレンダリング方法(GPU使用)
            /// </summary>
            public const string GPURendering = "GPURendering";
            /// <summary>
            /// The value ends in "2", which the member name does not; a setting stored under the
            /// name without the digit is a different element and is not read through this constant.
            /// </summary>
            public const string GPURenderingExceptEnglish = "GPURenderingExceptEnglish2";
        }

        /// <summary>
        ///  XMLファイルを作成する際に使用する属性名を定義()
        /// </summary>
        public struct XmlAttributeName
        {
            /// <summary>
            /// バージョン
            /// </summary>
            public const string Version       = "version";

            /// <summary>
            /// ID
            /// </summary>
            public const string Id        = "id";

            /// <summary>
            /// 対象のパッケージ名
            /// </summary>
            public const string Package   = "package";

            /// <summary>
            /// データバージョン
            /// </summary>
            public const string DataVersion   = "dataversion";

            /// <summary>
            /// 呼び出すファンクション名
            /// </summary>
            public const string CustomButton  = "custombutton";

            /// <summary>
            /// ソート
            /// </summary>
            public const string Sort          = "sort";

            /// <summary>
            /// ぺージ番号
            /// </summary>
            public const string PageNo        = "pageno";

            /// <summary>
            /// 板書画像の情報
            /// </summary>
            public const string BookInfo      = "bookinfo";

            /// <summary>
            /// 板書スライドショーのオブジェクトの生成座標のタグ名
            /// </summary>
            public const string Coordinates    = "coordinates";

            /// <summary>
            /// なぞったり消したりしたときの座標(終了座標)
            /// </summary>
            public const string PagePosition    = "position";

            /// <summary>
            /// ファイル名
            /// </summary>
            public const string Filename      = "filename";

            /// <summary>
            /// 見開きぺージのナンバリング
            /// </summary>
            public const string SpreadNo      = "no";

            /// <summary>
            /// 板書画像の左ページ
            /// </summary>
            public const string LeftPage      = "left";

            /// <summary>
            /// 板書画像の右ページ
            /// </summary>
            public const string RightPage     = "right";

            /// <summary>
            /// パス
            /// </summary>
            public const string Path          = "path";

            /// <summary>
            /// 本体
            /// </summary>
            public const string Data          = "data";

            /// <summary>
            /// プレビュー
            /// </summary>
            public const string Preview       = "preview";

            /// <summary>
            /// 種類
            /// </summary>
            public const string Kind          = "kind";

            /// <summary>
            /// 名前
            /// </summary>
            public const string Name          = "name";

            /// <summary>
            /// リンク先
            /// </summary>
            public const string LinkTarget    = "linktarget";

            /// <summary>
            /// リンク用採点ファイル名
            /// </summary>
            public const string DorlaniaContent = "sukencontent";

            /// <summary>
            /// 色
            /// </summary>
            public const string Color         = "color";

            /// <summary>
            /// 太さ
            /// </summary>
            public const string Weight        = "weight";

            /// <summary>
            /// 消線種類(実線・破線)
            /// </summary>
            public const string Style         = "style";

            /// <summary>
            /// 大きさ
            /// </summary>
            public const string Size          = "size";

            /// <summary>
            /// ファイルの名前(マイコレクション、インデックス)
            /// </summary>
            public const string Title         = "title";

            /// <summary>
            /// 対象ディレクトリ
            /// </summary>
            public const string MainDirectory = "maindirectory";

            /// <summary>
            /// 閲覧モード
            /// </summary>
            public const string ReadOnly      = "readonly";

            /// <summary>
            /// 選択中
            /// </summary>
            public const string IsSelected    = "isselected";

            /// <summary>
            /// 開閉しているか
            /// </summary>
            public const string IsExpand      = "isexpand";

            /// <summary>
            /// 画像ファイル
            /// </summary>
            public const string Image         = "image";

            /// <summary>
            /// ディレクトリ
            /// </summary>
            public const string Directory     = "directory";

            /// <summary>
            /// カテゴリ名
            /// </summary>
            public const string Category      = "category";

            /// <summary>
            /// 共用かどうか
            /// </summary>
            public const string IsCommon      = "iscommon";

            /// <summary>
            /// 教科
            /// </summary>
            public const string Subject       = "subject";

            /// <summary>
            /// 値
            /// </summary>
            public const string Value         = "value";

            /// <summary>
            /// シリーズ
            /// </summary>
            public const string Series        = "series";

            /// <summary>
            /// リセット状態
            /// </summary>
            public const string Reset         = "reset";

            /// <summary>
            /// プレゼンであるかどうか
            /// </summary>
            public const string Presen        = "presen";

            /// <summary>
            /// 連番
            /// </summary>
            public const string No            = "no";

            /// <summary>
            /// 透明度
            /// </summary>
            public const string Alpha         = "alpha";

            /// <summary>
            /// 可視状態
            /// </summary>
            public const string Visible       = "visible";

            /// <summary>
            /// リンク情報
            /// </summary>
            public const string Position      = "position";

            /// <summary>
            /// 作成ページ数
            /// </summary>
            public const string PageCount     = "pagecount";

            /// <summary>
            /// メディアファイルの有無
            /// </summary>
            public const string Mediafile    = "mediafile";

            /// <summary>
            /// 教師と児童の分類
            /// </summary>
            public const string Role    = "role";

            /// <summary>
            /// Lower-case joined name like TextNo ("textno"); both are attribute names, while
            /// XmlElementName.Sentence ("sentence") is an element name sharing the stem.
            /// </summary>
            public const string SentenceNo    = "sentenceno";

            /// <summary>
            /// 教科書: 短文ID
            /// </summary>
            public const string TextNo    = "textno";

            /// <summary>
            /// 教科書: 短文に対するメディアファイル名
            /// </summary>
            public const string MediaName    = "medianame";

            /// <summary>
            /// 教科書: 短文に対するメディアファイル名(2nd)
            /// </summary>
            public const string MediaName2nd  = "medianame2nd";

            /// <summary>
            /// 教科書: 短文に対するメディアファイル名(3rd)
            /// </summary>
            public const string MediaName3rd  = "medianame3rd";

            /// <summary>
            /// 品詞
            /// </summary>
            public const string Partofspeech = "partofspeech";

            /// <summary>
            /// 文字列
            /// </summary>
            public const string String       = "string";

            /// <summary>
            /// Attribute name only; the value "textviewVertical" in XmlAttributeValue is a separate
            /// string and has a capital V.
            /// </summary>
            public const string Vertical     = "vertical";

            /// <summary>
            /// Same text as XmlElementName.BookId; see BookInfo there.
            /// </summary>
            public const string BookId     = "bookid";

            /// <summary>
            /// ブックマークなどに埋め込む元コンテンツのフィット値
            /// </summary>
            public const string Fit     = "fit";

            /// <summary>
            /// 参照している元コンテンツのぺージ番号
            /// </summary>
            public const string ContentPageNo     = "contentpageno";

            /// <summary>
            /// String here is System.String, the same type as the keyword string used above; the
            /// text equals XmlAttributeValue.Palecolors, so one string serves as an attribute name
            /// here and as an attribute value there.
            /// </summary>
            public const String Palecolors        = "palecolors";

            /// <summary>
            /// Likewise equals XmlAttributeValue.Monochrome.
            /// </summary>
            public const String Monochrome        = "monochrome";

            /// <summary>
            /// 4各文の大きさ
            /// </summary>
            public const String TextSize          = "textsize";

            /// <summary>
            /// 4各文の行間
            /// </summary>
            public const String TextLeading       = "textLeading";

            /// <summary>
            /// Mixed case, unlike the lower-case "jpn" element; ordinal comparisons and XML lookups
            /// see "JpnButton" and "jpnbutton" as different names.
            /// </summary>
            public const String JpnButton     = "JpnButton";

            /// <summary>
            /// Same mixed-case form as JpnButton, with the "Eng" stem of the "eng" element name.
            /// </summary>
            public const String EngButton     = "EngButton";

            /// <summary>
            /// 漢文のTextViewのサイズ
            /// </summary>
            public const String Kunten      = "kunten";

            /// <summary>
            /// ポップアップコンテンツで参照している元コンテンツの名前
            /// </summary>
            public const String ContentName = "contentname";

            /// <summary>
            /// re-play機能の連動再生・普通再生の区別に使用
            /// </summary>
            public const String PlayType = "playtype";

            /// <summary>
            /// 連動再生先のコンテンツ名を取得する属性
            /// </summary>
            public const String RefContentName = "refname";
        }

        /// <summary>
        /// XMLファイルを作成する際に使用する属性名を定義()
        /// </summary>
        public struct XmlAttributeValue
        {
            /// <summary>
            /// ディレクトリ
            /// </summary>
            public const string Directory     = "directory";

            /// <summary>
            /// ファイル
            /// </summary>
            public const string File          = "file";

            /// <summary>
            /// "textview" is a prefix of TextViewVertical ("textviewVertical") and a suffix of
            /// HtmlTextView ("htmltextview"), so StartsWith, EndsWith or Contains tests for it
            /// match those values too; only exact equality picks this one.
            /// </summary>
            public const string TextView      = "textview";

            public const string FillBorder = "fillborder";

            /// <summary>
            /// Capital V inside the value; Left and Right are the only other values in this struct
            /// with capitals, and comparing with "textviewvertical" ordinally fails.
            /// </summary>
            public const string TextViewVertical = "textviewVertical";

            /// <summary>
            /// Suffix of HtmlFlashCard ("htmlflashcard"), so an EndsWith or Contains test for it
            /// matches both.
            /// </summary>
            public const string FlashCard = "flashcard";

            /// <summary>
            /// HTTP
            /// </summary>
            public const String Http          = "http";

            /// <summary>
            /// ぺージ
            /// </summary>
            public const String Page          = "page";

            /// <summary>
            /// 板書復活ボタン
            /// </summary>
            public const String Blind          = "blind";

            /// <summary>
            /// なげなわコピーボタン
            /// </summary>
            public const String Copy          = "copy";

            /// <summary>
            /// スライドショー
            /// </summary>
            public const String Slide          = "slide";
            /// <summary>
            /// HTMLスライドショー
            /// </summary>
            public const String HtmlSlide = "htmlslide";

            /// <summary>
            /// 拡大框
            /// </summary>
            public const String Mask          = "mask";

            /// <summary>
            /// ポップアップコンテンツで参照している元コンテンツを開くボタンに割り当てられる属性値
            /// </summary>
            public const String ContentNmae     = "contentname";

            /// <summary>
            /// サウンド
            /// </summary>
            public const String Sound          = "sound";

            /// <summary>
            /// 板書
            /// </summary>
            public const String Board          = "board";

            public const string Kanbun           = "kanbun";

            public const string Self           = "self";

            /// <summary>
            /// Capitalised, unlike XmlAttributeName.LeftPage ("left"); one is an attribute value
            /// and the other an attribute name, and they differ in case, so neither can replace the
            /// other.
            /// </summary>
            public const String Left           = "Left";

            /// <summary>
            /// Capitalised like Left, while XmlAttributeName.RightPage is "right".
            /// </summary>
            public const String Right          = "Right";

            /// <summary>
            /// "book" is also the text of XmlElementName.Book and of the folder name
            /// SystemDefaultValueList.PaperDirectory; the three are separate constants with equal
            /// text.
            /// </summary>
            public const string Book           = "book";

            /// <summary>
            /// "html" also starts HtmlSlide, HtmlTextView and HtmlFlashCard, so a
            /// StartsWith("html") test matches all four values; only exact comparison isolates this
            /// one.
            /// </summary>
            public const string Html = "html";

            /// <summary>
            /// Ends in "textview", so suffix tests for TextView catch it as well.
            /// </summary>
            public const string HtmlTextView = "htmltextview";

            public const string HtmlFlashCard = "htmlflashcard";

            #region アニメーション種類
            /// <summary>
            ///  ポップアップ
            /// </summary>
            public const String Popup          = "popup";
            #endregion

            #region  画像モード
            /// <summary>
            /// やわらか
            /// </summary>
            public const String Palecolors      = "palecolors";

            /// <summary>
            /// モノクロ
            /// </summary>
            public const String Monochrome      = "monochrome";
           
            #endregion
        }

        /// <summary>
        /// システムXMLファイル用XPath の タグ名
        /// </summary>
        public struct XmlSystemXPathList
        {
            /// <summary>
            /// rootPath
            /// </summary>
            public const String PresentationElement       = "/presentation";
            /// <summary>
            /// ペンレイヤー
            /// </summary>
            public const String PenElement             = "/pen";
            /// <summary>
            /// マジックレイヤー
            /// </summary>
            public const String MarkerElement             = "/marker";
            /// <summary>
            /// フラッシュカードレイヤー
            /// </summary>
            public const String FlashElement             = "/flashcontents";
            /// <summary>
            /// 板書復活レイヤー
            /// </summary>
            public const String BlindElement             = "/blind";
        }

        /// <summary>
        /// フラッシュカードXMLファイル用XPath の タグ名
        /// </summary>
        public struct XmlFlashCardXPathList
        {
            /// <summary>
            /// These paths have no leading slash, so they are evaluated from whatever node they are
            /// applied to rather than from the document root.
            /// </summary>
            public const String TextdataPath              = "textdata";
            public const String ModePath              = "textdata/@mode";
            /// <summary>
            /// "text" here is an element name test for text children, not the XPath text() node
            /// test.
            /// </summary>
            public const String TextPath              = "textdata/text";
            /// <summary>
            /// Starts from pronunciation, not textdata, so it resolves from the same context node
            /// as TextdataPath and reaches a sibling of textdata.
            /// </summary>
            public const String MarkPath              = "pronunciation/mark";
            /// <summary>
            /// Same context as MarkPath; kana and mark are separate children under the one
            /// pronunciation step.
            /// </summary>
            public const String KanaPath              = "pronunciation/kana";
        }

        /// <summary>
        /// XMLファイル用XPath の タグ名
        /// </summary>
        public struct XmlXpathList
        {
            /// <summary>
            /// Same text as XmlSystemXPathList.PresentationElement; every path in this struct
            /// except NoteGridElementPath begins with a slash and is resolved from the document
            /// root.
            /// </summary>
            public const String PresentationPath              = "/presentation";
            /// <summary>
            /// Rooted at packages, not presentation, unlike PacagePath below; the predicate
            /// compares strings, so only presen="true" matches, not "True" or "1".
            /// </summary>
            public const String PresenInstallPackagePath      = "/packages/package[@presen='true']";
            /// <summary>
            /// Package elements under presentation/packages; selecting with it returns every
            /// package, with no presen filter.
            /// </summary>
            public const String PacagePath     = "/presentation/packages/package";
            /// <summary>
            /// Categories sit under presentation, with the same step names as
            /// XmlElementName.Categories and Category.
            /// </summary>
            public const String CategoryPath   = "/presentation/categories/category";
            /// <summary>
            /// Rooted at index; the three steps use the same text as XmlElementName.Index, Book and
            /// Page but are written out, so renaming those constants leaves this path unchanged.
            /// </summary>
            public const String PageElementPath            = "/index/book/page";
            /// <summary>
            /// Selects the mycollection element itself, not its children.
            /// </summary>
            public const String MyCollectionPath        = "/presentation/mycollection";
            /// <summary>
            /// Bookmark elements under presentation/bookmarks, using the same text as the Bookmarks
            /// and Bookmark element names.
            /// </summary>
            public const String BookmarkElementPath        = "/presentation/bookmarks/bookmark";
            /// <summary>
            /// Selects the classes container; ClassElementPath adds one more step to reach each
            /// class.
            /// </summary>
            public const String ClassesElementPath         = "/presentation/classes";
            /// <summary>
            /// A single-node selection with this path yields only the first class in document
            /// order; a multi-node selection yields all of them.
            /// </summary>
            public const String ClassElementPath           = "/presentation/classes/class";
            /// <summary>
            /// Compares pageno with the number 0, so XPath converts the attribute to a number: "0",
            /// "00" and "0.0" all match, while a non-numeric value converts to NaN and never does.
            /// </summary>
            public const String FlashContentElementPath    = "/presentation/page[@pageno=0]";
            /// <summary>
            /// Selects a mode element; compare ModePath in the flash-card paths, where mode is an
            /// attribute instead.
            /// </summary>
            public const String PrinTImageModeElementPath  = "/presentation/mode";
            /// <summary>
            /// Every image element under presentation/images; XmlElementName.Images and Image hold
            /// the same two step names.
            /// </summary>
            public const String PrinTImageElementPath      = "/presentation/images/image";
            /// <summary>
            /// The leading "./" makes this relative to the context node, so it finds a gridvisible
            /// child of whatever node it is applied to; gridvisible is the value of
            /// XmlElementName.NoteGrid.
            /// </summary>
            public const String NoteGridElementPath        = "./gridvisible";
            /// <summary>
            /// Contents and content steps under presentation; as with the other rooted paths, the
            /// root element must be presentation for anything to match.
            /// </summary>
            public const String LinkListContentElementPath = "/presentation/contents/content";
        }

    }
}
