using System;

namespace Dorlania.CYTETEC.Common.FlashLoader
{
    /// <summary>
    /// Flash用定数クラス
    /// </summary>
    public class ConstMembers
    {
        /// <summary>
        /// Only constants and nested types live here. An instance holds no state.
        /// </summary>
        public ConstMembers()
        {
        }

        /// <summary>
        /// getSwfFile maps each value to an ExternalResource entry. Values outside 0 to 2 fall back
        /// to Common.
        /// </summary>
        public enum FontsType
        {
            CommonFonts = 0,
            EnglishFonts = 1,
            JapaneseFonts = 2
        }

        #region External
        /// <summary>
        /// 外部リソースDLLの情報
        /// </summary>
        public class ExternalResource
        {
            #region ExternalResourceType

            /// <summary>
            /// This type only exposes the three static entries below.
            /// </summary>
            public ExternalResource() { }

            /// <summary>
            /// Each entry names a DLL beside the entry assembly, a full type name in it, and a
            /// static property returning the font bytes. All three must match the DLL, or
            /// ExtractFont returns false.
            /// </summary>
            public static readonly ResourceType Common = new ResourceType("PresenResource.dll", "Dorlania.CYTETEC.Presentation.PresenResource.Properties.Resources", "CommonFonts");
            public static readonly ResourceType English = new ResourceType("EnglishResource.dll", "Dorlania.CYTETEC.Presentation.EnglishResource.Properties.Resources", "EnglishFonts");
            public static readonly ResourceType Japanese = new ResourceType("JapaneseResource.dll", "Dorlania.CYTETEC.Presentation.JapaneseResource.Properties.Resources", "JapaneseFonts");

            /// <summary>
            /// Set once by the constructor. The private setters keep an entry unchanged afterwards.
            /// </summary>
            public class ResourceType
            {
                public ResourceType(string dllName, string className, string resourceName)
                {
                    DllName = dllName;
                    ClassName = className;
                    ResourceName = resourceName;
                }
                public string DllName { get; private set; }
                public string ClassName { get; private set; }
                public string ResourceName { get; private set; }
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Flash.ExternalInterfaceが指定しているプロパティ
        /// </summary>
        public struct FlashEventList
        {
            /// <summary>
            /// IDの作成通知
            /// </summary>
            public const string GetBookId = "GetBookId";
            /// <summary>
            /// リンクの動作
            /// </summary>
            public const string ClickLinkData = "ClickLinkData";
            /// <summary>
            /// Flashロード完了
            /// </summary>
            public const string FlashLoadComplete = "FlashLoadComplete";
            /// <summary>
            /// Flashデータロード完了
            /// </summary>
            public const string DataLoadComplete = "DataLoadComplete";
            /// <summary>
            /// DraftのLink作成完了通知
            /// </summary>
            public const string CreateLinkData = "CreateLinkData";
            /// <summary>
            /// PresenObject保存動作
            /// </summary>
            public const string SavePresenObject = "SavePresenObject";
            /// <summary>
            /// グローバル色モードON/OFF
            /// </summary>
            public const string ZoomCheck = "ZoomCheck";
            /// <summary>
            /// 表現モード変更可能/不可
            /// </summary>
            public const string CanChangeDispMode = "CanChangeDispMode";
            /// <summary>
            /// 追問有（ページめくり後）
            /// </summary>
            public const string ExistsAdditionalQuestion = "ExistsAdditionalQuestion";
            /// <summary>
            /// 資料有（ページめくり後）
            /// </summary>
            public const string ExistsAdditionalContent = "ExistsAdditionalContent";
            /// <summary>
            /// 答え有（ページめくり後）
            /// </summary>
            public const string ExistsAnswer = "ExistsAnswer";
            /// <summary>
            /// リンク拡大マスク表示失敗
            /// </summary>
            public const string SuccessZoomLink = "SuccessZoomLink";
            /// <summary>
            /// 部分拡大マスク表示失敗
            /// </summary>
            public const string SuccessZoomInPart = "SuccessZoomInPart";
            /// <summary>
            /// ジェスチャー拡大マスク表示失敗
            /// </summary>
            public const string SuccessZoomGesture = "SuccessZoomtGesture";
            /// <summary>
            /// リロード用値受け伝え
            /// </summary>
            public const string BlindReload = "BlindReload";
            /// <summary>
            /// コンテンツデータを開くイベント
            /// </summary>
            public const string OpenContentData = "OpenContentData";
            /// <summary>
            /// 追加コンテンツを開くイベント
            /// </summary>
            public const string OpenAddContentData = "OpenAddContentData";

            /// <summary>
            /// TextView切替のメッセージ通知
            /// </summary>
            public const string TextViewClicked = "TextViewClicked";


            /// <summary>
            /// フォントモニタ読み込み完了
            /// </summary>
            public const string FontsLoadComplete = "FontsLoadComplete";


            /// <summary>
            /// スタンプ選択動作
            /// </summary>
            public const string ClickStampList = "ClickStampList";
            /// <summary>
            /// スタンプ選択動作
            /// </summary>
            public const string GetStampData = "GetStampData";

            /// <summary>
            /// SWFからページ制御通知
            /// </summary>
            public const string MovePage = "MovePage";

            /// <summary>
            /// TextViewの翻訳切替のメッセージ通知
            /// </summary>
            public const string TextViewTranslationClicked = "TextViewTranslationClicked";

            /// <summary>
            /// 右スクロール使用開始
            /// </summary>
            public const string HorizontalScroll = "HorizontalScroll";

        }

        /// <summary>
        /// Flash.ExternalInterfaceが指定しているプロパティ
        /// </summary>
        public struct FlashFunctionList
        {
            #region Common

            /// <summary>
            /// Loader処理初期化
            /// </summary>
            public const string InitializeLoader = "InitializeLoader";
            /// <summary>
            /// PresenObject作成
            /// </summary>
            public const string CatchBookId = "CatchBookId";
            /// <summary>
            /// ページを表示するメソッド
            /// </summary>
            public const string LoadPage = "LoadPage";
            /// <summary>
            /// 画像を貼り付けるメソッド
            /// </summary>
            public const string LoadImage = "LoadImage";
            /// <summary>
            /// Contentのローダー
            /// </summary>
            public const string LoadContent = "LoadContent";
            /// <summary>
            /// Contentで外部参照がある場合のLoader
            /// </summary>
            public const string EmbedFont = "EmbedFont";

            #endregion

            #region PresenObject
            /// <summary>
            /// PresenObjectの保存指示送出
            /// </summary>
            public const string SavePresenObjectData = "SavePresenObjectData";
            /// <summary>
            /// PresenObjectの追記指示送出
            /// </summary>
            public const string CatchPresenObjectData = "CatchPresenObjectData";

            #endregion

            #region Editmode

            /// <summary>
            /// ズームスキャン時モード
            /// </summary>
            public const string NoMode = "NoMode";

            /// <summary>
            /// モード変更(取消し)
            /// </summary>
            public const string ModeCancel = "ModeCancel";
            /// <summary>
            /// ズームスキャン時に既存のPageObjectが無いかどうか確認
            /// </summary>
            public const string CheckLinkData = "CheckLinkData";
            /// <summary>
            /// 鉛筆モード
            /// </summary>
            public const string PenMode = "PenMode";

            /// <summary>
            /// 蛍光ペンモード
            /// </summary>
            public const string MarkerMode = "MarkerMode";

            /// <summary>
            /// ＲＯＩモード
            /// </summary>
            public const string LineMode = "LineMode";
            /// <summary>
            /// フリーハンドモード
            /// </summary>
            public const string FreeMode = "FreeMode";

            /// <summary>
            /// 直線フリーハンドモード
            /// </summary>
            public const string FreeLineMode = "FreeLineMode";
            /// <summary>
            /// 太さ指定
            /// </summary>
            public const string SetWeight = "SetWeight";
            /// <summary>
            /// 色指定
            /// </summary>
            public const string SetColor = "SetColor";
            /// <summary>
            /// Blind
            /// </summary>
            public const string BlindMode = "BlindMode";

            /// <summary>
            /// テキスト編集モード
            /// </summary>
            public const string TextMode = "TextMode";

            /// <summary>
            /// 消しゴムモード
            /// </summary>
            public const string EraserMode = "EraserMode";

            /// <summary>
            /// 定規モード
            /// </summary>
            public const string StationeryMode = "StationeryMode";

            /// <summary>
            /// 定規の作成
            /// </summary>
            public const string CreateRuler = "CreateRuler";

            /// <summary>
            /// 三角定規３０→６０→９０の作成モード
            /// </summary>
            public const string CreateTriangle30 = "CreateTriangle30";

            /// <summary>
            /// 三角定規４５→４５→９０の作成モード
            /// </summary>
            public const string CreateTriangle45 = "CreateTriangle45";

            /// <summary>
            /// コンパスの作成
            /// </summary>
            public const string CreateCompass = "CreateCompass";

            /// <summary>
            /// 分度器の作成
            /// </summary>
            public const string CreateGraduator = "CreateGraduator";
            /// <summary>
            /// ズーム部分拡大表示モード
            /// </summary>
            public const string ZoomInPart = "ZoomInPart";
            /// <summary>
            /// ズーム拡大表示モード
            /// </summary>
            public const string ZoomIn = "ZoomIn";
            /// <summary>
            /// ズーム縮小表示モード
            /// </summary>
            public const string ZoomOut = "ZoomOut";
            /// <summary>
            /// ズーム通常表示モード
            /// </summary>
            public const string ZoomDefault = "ZoomDefault";
            /// <summary>
            /// 手のひらモード
            /// </summary>
            public const string GrabMode = "GrabMode";
            /// <summary>
            /// ノートモード
            /// </summary>
            public const string NoteMode = "NoteMode";
            /// <summary>
            /// ノートモード変更
            /// </summary>
            public const string ChangeNoteMode = "ChangeNoteMode";
            /// <summary>
            /// 前ページ作成依頼
            /// </summary>
            public const string PageUpLoad = "PageUpLoad";
            /// <summary>
            /// 次ページ作成依頼
            /// </summary>
            public const string PageDownLoad = "PageDownLoad";
            /// <summary>
            /// LINKをセットする
            /// </summary>
            public const string CatchLinkData = "CatchLinkData";
            /// <summary>
            /// ドラフトを消す
            /// </summary>
            public const string DeleteDraftLink = "DeleteDraftLink";
            /// <summary>
            /// 教材タブを追加する
            /// </summary>
            public const string AddMaterial = "AddMaterial";
            /// <summary>
            /// 教材タブを移動する
            /// </summary>
            public const string MoveMaterial = "MoveMaterial";
            #endregion

            #region Visual

            /// <summary>
            /// VisualのPDFの表示切替
            /// </summary>
            public const string VisualVisible = "VisualVisible";

            #endregion

            #region DorlaniaBlind

            /// <summary>
            /// DorlaniaBlindの表示切替
            /// </summary>
            public const string DorlaniaBlindVisible = "DorlaniaBlindVisible";

            /// <summary>
            /// DorlaniaBlindが有効かどうか
            /// </summary>
            public const string DorlaniaBlindMode = "DorlaniaBlindMode";

            /// <summary>
            /// DorlaniaBlind周辺のLINKを読み直す
            /// </summary>
            public const string ReloadBlind = "ReloadBlind";

            /// <summary>
            /// LINK拡大表示モード
            /// </summary>
            public const string ZoomLink = "ZoomLink";

            #endregion

            #region スクロール関数

            /// <summary>
            /// 三角形リストの上向き矢印の動作
            /// </summary>
            public const string MoveUp = "MoveUp";
            /// <summary>
            /// 三角形リストの下向き矢印の動作
            /// </summary>
            public const string MoveDown = "MoveDown";
            /// <summary>
            /// 三角形リストの左向き矢印の動作
            /// </summary>
            public const string MoveLeft = "MoveLeft";
            /// <summary>
            /// 三角形リストの右向き矢印の動作
            /// </summary>
            public const string MoveRight = "MoveRight";
            /// <summary>
            /// TextView表示
            /// </summary>
            public const string TextView = "TextView";

            /// <summary>
            /// テキスト色変更
            /// </summary>
            public const string SetTextColor = "SetTextColor";

            /// <summary>
            /// テキスト色初期化
            /// </summary>
            public const string ClearTextColor = "ClearTextColor";

            /// <summary>
            /// テキスト行間指定
            /// </summary>
            public const string SetTextLeading = "SetTextLeading";

            /// <summary>
            /// テキストサイズ変更
            /// </summary>
            public const string SetTextSize = "SetTextSize";

            /// <summary>
            /// テキスト前パラグラフに移動
            /// </summary>
            public const string MovePrevParagraph = "MovePrevParagraph";

            /// <summary>
            /// テキスト次パラグラフに移動
            /// </summary>
            public const string MoveNextParagraph = "MoveNextParagraph";
            #endregion
            #region スタンプ動作
            /// <summary>
            /// スタンプ編集モード
            /// </summary>
            public const string StampMode = "StampMode";
            /// <summary>
            /// スタンプのデータを送る
            /// </summary>
            public const string CatchStampData = "CatchStampData";
            #endregion
            #region Note印刷関数

            /// <summary>
            /// 印刷データ作成メソッド
            /// </summary>
            public const string PrintOut = "PrintOut";

            #endregion

            #region Loader用  パススのみSpreadLoaderと同一
            /// <summary>
            /// アプリが起動されたことを知らせる
            /// </summary>
            public const string Init = "Init";

            /// <summary>
            /// XML情報をセットする
            /// </summary>
            public const string SetXmlData = "SetXmlData";

            #endregion

            #region TileList用

            /// <summary>
            /// 色を変更する
            /// </summary>
            public const string ChangeColor = "ChangeColor";


            /// <summary>
            /// 教材タブで選択中の教材を変更する
            /// </summary>
            public const string SelectionChange = "SelectionChange";

            #endregion

            #region NoteとTileListから呼び出されるメソッド

            /// <summary>
            /// ONにするとFlashContent内全てのテキストを黒に変更する
            /// </summary>
            public const string ChangeGlobalColorMode = "ChangeGlobalColorMode";

            #endregion
            #region TextView用
            /// <summary>
            /// 隠れているマウスカーソルを表示するメソッド
            /// </summary>
            public const string SetMouseCursorHidden = "SetMouseCursorHidden";
            /// <summary>
            /// リンクの状態を更新する
            /// </summary>
            public const string UpdateLinkData = "UpdateLinkData";
            /// <summary>
            /// フォント設定
            /// </summary>
            public const string SetTextFont = "SetTextFont";
            #endregion
        }

        /// <summary>
        /// Swfコードの値
        /// </summary>
        public struct FlashPropertyList
        {
            /// <summary>
            /// 現在の表現モードを取得
            /// ノート:0
            /// ペーパー:1
            /// PPT:2
            /// </summary>
            public const string CurrentDispMode = "CurrentDispMode";

            /// <summary>
            /// 現在表示されているページを取得する
            /// </summary>
            public const string CurrentPage = "CurrentPage";

            /// <summary>
            /// 現在表示されているページ番号を取得する
            /// </summary>
            public const string GetCurrentPageNo = "GetCurrentPageNo";


            /// <summary>
            /// 追問の可否
            /// </summary>
            public const string AdditionalQuestionVisible = "AdditionalQuestionVisible";
            /// <summary>
            /// 追加コンテンツの可否
            /// </summary>
            public const string AdditionalContentVisible = "AdditionalContentVisible";
            /// <summary>
            /// 追加Menu（view）の可否
            /// </summary>
            public const string AdditionalMenuVisible = "AdditionalMenuVisible";
            /// <summary>
            /// 答えの可否
            /// </summary>
            public const string AnswerVisible = "AnswerVisible";
        }

        public struct FlashValueList
        {
            #region 列挙型  LoadingMode(LoadDataList)
            /// <summary>
            /// PAPER is 1 and NOTE is 2. The rest continue implicitly: PRINT 3, CONTENT 4, KANBUN
            /// 5, TEXTVIEW 6. Inserting a member shifts every value after it. No member is 0, so
            /// default(LoaderMode) has no name.
            /// </summary>
            public enum LoaderMode
            {
                /// <summary>
                /// 	印刷モード慣れてない時
                /// </summary>
                PAPER = 1,
                /// <summary>
                /// 	ノートモード
                /// </summary>
                NOTE = 2,
                /// <summary>
                /// ノート印刷モード
                /// </summary>
                PRINT,
                /// <summary>
                /// Contentモード
                /// </summary>
                CONTENT,
                /// <summary>
                /// 漢文用
                /// </summary>
                KANBUN,
                /// <summary>
                /// TEXTVIEWモード
                /// </summary>
                TEXTVIEW
            }
            #endregion

            #region 列挙型  QuestionContentType
            /// <summary>
            /// Implicit values: ALL is 0 and SINGLE is 1. ALL is also the default value.
            /// </summary>
            public enum QuestionContentType
            {
                /// <summary>
                /// 追問用全開モード
                /// </summary>
                ALL,
                /// <summary>
                /// 追問用単発モード
                /// </summary>
                SINGLE
            }
            #endregion
        }

        /// <summary>
        /// 外部ファイル名
        /// </summary>
        public struct SystemFileList
        {
            /// <summary>
            ///  フラッシュ空白データ
            /// </summary>
            public const string BlankSwf = "blank";

            /// <summary>
            ///  日本語フォント名
            /// </summary>
            public const string JapaneseFontsSwf = "JapaneseFonts.swf";

            /// <summary>
            ///  英文字フォント名
            /// </summary>
            public const string EnglishFontsSwf = "EnglishFonts.swf";

            /// <summary>
            ///  共通で利用するフォント名
            /// </summary>
            public const string CommonFontsSwf = "CommonFonts.swf";
        }

        /// <summary>
        /// TextView表示モードタイプ
        /// </summary>
        public enum ViewType
        {
            /// <summary>
            /// 通常
            /// </summary>
            TextViewNormal = 0,
            /// <summary>
            /// 縦書き
            /// </summary>
            TextViewVertical = 1,
            /// <summary>
            /// フラッシュカード
            /// </summary>
            FlashCard = 2
        }

        /// <summary>
        /// PageMinNo is negative so it cannot collide with a real page number.
        /// </summary>
        public struct SystemDefaultValueList
        {
            /// <summary>
            /// データパス
            /// </summary>
            public const string DataPath = "../../Data";
            /// <summary>
            /// ページ番号が変更になったことを通知する番号
            /// </summary>
            public const int PageMinNo = -1000;
            /// <summary>
            /// ペーパーパスワード
            /// </summary>
            public const string PaperPassword = "PAPER_PASSWORD_PLACEHOLDER";
        }

        /// <summary>
        /// Versions are held as doubles and compare as decimal numbers. 10.3 ranks above 10.0, but
        /// "10.10" would be read as 10.1.
        /// </summary>
        public struct NecessaryVersion
        {
            public const double Flash = 10.0;
            public const double EJSFlash = 11.0;
            public const double MSFlash = 10.3;
            public const double Shockwave = 11.0;
        }


        #region 未使用の定数

        /// <summary>
        /// XMLの属性名
        /// </summary>
        public struct XmlAttributeName
        {
            /// <summary>
            /// スプレッドの番号
            /// </summary>
            /// <remarks>未使用</remarks>
            public const string SpreadNo = "no";
            /// <summary>
            /// ページ位置
            /// </summary>
            /// <remarks>未使用</remarks>
            public const string PagePosition = "position";
            /// <summary>
            /// 画像のファイル名
            /// </summary>
            /// <remarks>未使用</remarks>
            public const string Filename = "filename";
            /// <summary>
            /// ページ番号
            /// </summary>
            /// <remarks>未使用</remarks>
            public const string PageNo = "pageno";
            /// <summary>
            /// 教材ＩＤ
            /// </summary>
            public const string ContentID = "contentid";

            /// <summary>
            /// タイトル
            /// </summary>
            public const string Title = "title";
        }
        /// <summary>
        /// XMLの属性値
        /// </summary>
        public struct XmlAttributeValue
        {
            /// <summary>
            /// 左ページ
            /// </summary>
            /// <remarks>未使用</remarks>
            public const string Left = "left";
            /// <summary>
            /// 右ページ
            /// </summary>
            /// <remarks>未使用</remarks>
            public const string Right = "right";
            /// <summary>
            /// Material
            /// </summary>
            /// <remarks>未使用</remarks>
            public const string Material = "Material";
            /// <summary>
            /// 教材ID
            /// </summary>
            public const string ContentID = "contentid";
        }
        /// <summary>
        /// XMLの要素名
        /// </summary>
        public struct XmlElementName
        {
            /// <summary>
            /// 項目
            /// </summary>
            /// <remarks>未使用</remarks>
            public const string Item = "item";
            /// <summary>
            /// 画像のファイルパス
            /// </summary>
            /// <remarks>未使用</remarks>
            public const string FilePath = "filepath";
            /// <summary>
            /// 項目
            /// </summary>
            public const string Index = "index";
            /// <summary>
            /// 項目
            /// </summary>
            public const string Book = "book";
            /// <summary>
            /// 項目
            /// </summary>
            public const string Page = "page";
        }

        /// <summary>
        /// PageElementPath starts at the document root, Objectname matches at any depth, and
        /// Filepath is relative to the current node.
        /// </summary>
        public struct XmlXpathList
        {
            /// <summary>
            /// ページ
            /// </summary>
            public const string PageElementPath = "/index/book/page";
            /// <summary>
            /// ページ
            /// </summary>
            public const string Objectname = "//objectname";
            /// <summary>
            /// ページ
            /// </summary>
            public const string Filepath = "./filepath";

        }

        #endregion
    }
}
