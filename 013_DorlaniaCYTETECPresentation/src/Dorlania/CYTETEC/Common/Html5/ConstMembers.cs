using System.Windows;

namespace Dorlania.CYTETEC.Common.Html5
{
    /// <summary>
    /// A separate class from Dorlania.CYTETEC.Presentation.ConstMembers despite the same name. The
    /// namespace decides which one a reference uses.
    /// </summary>
    public class ConstMembers
    {
        // HTML5のエラーチェック用ファイル名
        public const string HtmlErrorCheckFileName = "HtmlScriptErrorCheck";

        // 板書モード
        public struct Html5ModeList
        {
            /// <summary>
            /// ローダー初期化(前コンテンツバックアップ)
            /// </summary>
            public const string InitializeLoader = "InitializeLoader";

            /// <summary>
            /// BookIdをhtml5から通知
            /// </summary>
            public const string CatchBookId = "CatchBookId";

            /// <summary>
            /// 前後ページ移動
            /// </summary>
            public const string LoadPage = "LoadPage";

            /// <summary>
            /// 画像差し替え
            /// </summary>
            public const string LoadImage = "LoadImage";

            /// <summary>
            /// コンテンツ読み込み
            /// </summary>
            public const string LoadContent = "LoadContent";

            /// <summary>
            /// フォント埋め込み
            /// </summary>
            public const string EmbedFont = "EmbedFont";

            /// <summary>
            /// 板書データ保存指示
            /// </summary>
            public const string SavePresenObjectData = "SavePresenObjectData";

            /// <summary>
            /// 板書データ取得
            /// </summary>
            public const string CatchPresenObjectData = "CatchPresenObjectData";

            /// <summary>
            /// 有効モジュール なし
            /// </summary>
            public const string NoMode = "NoMode";

            /// <summary>
            ///  モードキャンセル
            /// </summary>
            public const string ModeCancel = "ModeCancel";

            /// <summary>
            ///  リンクデータ確認依頼
            /// </summary>
            public const string CheckLinkData = "CheckLinkData";

            /// <summary>
            /// 有効モジュール ペン
            /// </summary>
            public const string PenMode = "PenMode";

            /// <summary>
            /// 有効モジュール マジック
            /// </summary>
            public const string MarkerMode = "MarkerMode";

            /// <summary>
            /// 有効モジュール 直線ツール
            /// </summary>
            public const string LineMode = "LineMode";

            /// <summary>
            /// 有効モジュール お絵書きモード(フリーハンド)
            /// </summary>
            public const string FreeMode = "FreeMode";

            /// <summary>
            /// 直線描画モード(自由な角度の直線を描画)
            /// </summary>
            public const string FreeLineMode = "FreeLineMode";

            /// <summary>
            /// 太さ 変更
            /// </summary>
            public const string SetWeight = "SetWeight";

            /// <summary>
            /// 線色 変更
            /// </summary>
            public const string SetColor = "SetColor";

            /// <summary>
            /// 有効モジュール 隠すモード
            /// </summary>
            public const string BlindMode = "BlindMode";

            /// <summary>
            /// 有効モジュール コンテンツキャプチャモード
            /// </summary>
            public const string ContentsCaptureMode = "ContentsCaptureMode";

            /// <summary>
            /// 有効モジュール 文字入力モード
            /// </summary>
            public const string TextMode = "TextMode";

            /// <summary>
            /// 有効モジュール 消しゴム
            /// </summary>
            public const string EraserMode = "EraserMode";

            /// <summary>
            /// 有効モジュール 消しゴム/隠すモード
            /// </summary>
            public const string EraserBlindMode = "EraserBrindMode";

            /// <summary>
            /// 有効モジュール 三角定規/コンパス
            /// </summary>
            public const string StationeryMode = "StationeryMode";

            /// <summary>
            /// 定規 生成
            /// </summary>
            public const string CreateRuler = "CreateRuler";

            /// <summary>
            /// 三角定規(30度) 生成
            /// </summary>
            public const string CreateTriangle30 = "CreateTriangle30";

            /// <summary>
            /// 三角定規(45度) 生成
            /// </summary>
            public const string CreateTriangle45 = "CreateTriangle45";

            /// <summary>
            /// コンパス 生成
            /// </summary>
            public const string CreateCompass = "CreateCompass";

            /// <summary>
            /// 分度器 生成
            /// </summary>
            public const string CreateGraduator = "CreateGraduator";

            /// <summary>
            /// ズームパン モード(ズームイン部分)
            /// </summary>
            public const string ZoomInPart = "ZoomInPart";

            /// <summary>
            /// ズームパン モード(ズームイン)
            /// </summary>
            public const string ZoomIn = "ZoomIn";

            /// <summary>
            /// ズームパン モード(ズームアウト)
            /// </summary>
            public const string ZoomOut = "ZoomOut";

            /// <summary>
            /// ズームパン モード(ズームデフォルト)
            /// </summary>
            public const string ZoomDefault = "ZoomDefault";

            /// <summary>
            /// ズームパン モード(グラブ)
            /// </summary>
            public const string GrabMode = "GrabMode";

            /// <summary>
            /// ノートモード(ON/OFF切り替え)
            /// </summary>
            public const string NoteMode = "NoteMode";

            /// <summary>
            /// ノート立ち上がり
            /// </summary>
            public const string ChangeNoteMode = "ChangeNoteMode";

            /// <summary>
            /// ぺージUpLoad時
            /// </summary>
            public const string PageUpLoad = "PageUpLoad";

            /// <summary>
            /// ぺージDownLoad時
            /// </summary>
            public const string PageDownLoad = "PageDownLoad";

            /// <summary>
            /// リンク情報取得
            /// </summary>
            public const string CatchLinkData = "CatchLinkData";

            /// <summary>
            /// 作成途中のリンクを消去
            /// </summary>
            public const string DeleteDraftLink = "DeleteDraftLink";

            /// <summary>
            /// パレットに資料追加
            /// </summary>
            public const string AddMaterial = "AddMaterial";

            /// <summary>
            /// 並び順情報取得
            /// </summary>
            public const string MoveMaterial = "MoveMaterial";

            /// <summary>
            /// 広げる情報採取
            /// </summary>
            public const string VisualVisible = "VisualVisible";

            /// <summary>
            /// 素点板書表示情報取得
            /// </summary>
            public const string DorlaniaBlindVisible = "DorlaniaBlindVisible";

            /// <summary>
            /// 素点板書情報取得
            /// </summary>
            public const string DorlaniaBlindMode = "DorlaniaBlindMode";

            /// <summary>
            /// 素点板書復活
            /// </summary>
            public const string ReloadBlind = "ReloadBlind";

            /// <summary>
            /// 資料ズーム
            /// </summary>
            public const string ZoomLink = "ZoomLink";

            /// <summary>
            /// 上下左右への移動
            /// </summary>
            public const string MoveUp = "MoveUp";

            /// <summary>
            /// Same movement group as MoveUp.
            /// </summary>
            public const string MoveDown = "MoveDown";

            public const string MoveLeft = "MoveLeft";

            public const string MoveRight = "MoveRight";

            /// <summary>
            /// 教科書
            /// </summary>
            public const string TextView = "TextView";

            /// <summary>
            /// 漢文TextViewの文字色変更
            /// </summary>
            public const string SetTextColor = "SetTextColor";

            /// <summary>
            /// TextViewの文字色指定をデフォルトに戻す
            /// </summary>
            public const string ClearTextColor = "ClearTextColor";

            /// <summary>
            /// 漢文TextViewの文字行間変更
            /// </summary>
            public const string SetTextLeading = "SetTextLeading";

            /// <summary>
            /// 漢文TextViewの文字サイズ変更
            /// </summary>
            public const string SetTextSize = "SetTextSize";

            /// <summary>
            /// 教科書:１文ボタンで前の文を表示
            /// </summary>
            public const string MovePrevParagraph = "MovePrevParagraph";

            /// <summary>
            /// The forward counterpart of MovePrevParagraph.
            /// </summary>
            public const string MoveNextParagraph = "MoveNextParagraph";

            /// <summary>
            /// 教科ツール
            /// </summary>
            public const string StampMode = "StampMode";

            /// <summary>
            /// 教科ツールスタンプ
            /// </summary>
            public const string CatchStampData = "CatchStampData";

            /// <summary>
            /// 印刷処理
            /// </summary>
            public const string PrintOut = "PrintOut";

            /// <summary>
            /// html初期化
            /// </summary>
            public const string Init = "Init";

            /// <summary>
            /// 板書データをXMLに書き込む
            /// </summary>
            public const string SetXmlData = "SetXmlData";

            /// <summary>
            /// Mode strings exchanged with the HTML5 side. Both sides must use identical text.
            /// </summary>
            public const string ChangeColor = "ChangeColor";

            public const string SelectionChange = "SelectionChange";

            /// <summary>
            /// カラーモード制御
            /// </summary>
            public const string ChangeGlobalColorMode = "ChangeGlobalColorMode";

            // Zoomしていて、Grabモードだとき
            public const string ZoomAndGrab = "Zoom-Grab";

            /// <summary>
            /// The full file name and its extension are kept separately, so the name must stay
            /// consistent with the extension.
            /// </summary>
            public const string WritingDataFileName = "writing.isf";
            public const string WritingDataFileExt = ".isf";

            /// <summary>
            /// Name of the per-page data folder.
            /// </summary>
            public const string EachPageDataFolderName = "Page";

            /// <summary>
            /// Default content size in pixels.
            /// </summary>
            public const double DefaultContentsWidth = 1024d;
            public const double DefaultContentsHeight = 648d;

            /// <summary>
            /// A blank page is given a 1 by 1 size.
            /// </summary>
            public const double DefaultBlankWidth = 1d;
            public const double DefaultBlankHeight = 1d;

            /// <summary>
            /// Zoom runs from 100% to 1000% in 25% steps, which is 36 steps from minimum to
            /// maximum.
            /// </summary>
            public const int MinZoomRatio = 100;        // コンテンツの表示倍率（％）の最小値
            public const int MaxZoomRatio = 1000;       // コンテンツの表示倍率（％）の最大値
            public const int ZoomPerStep = 25;               // ＋／－ボタンを押したときにepStep.Valueに入る値

            /// <summary>
            /// A click within 10 pixels of the previous position is treated as not having moved.
            /// </summary>
            public const int AvailableClickDistance = 10;    // 操作位置と前回操作位置を比較して操作位置が更新されていない判定するための有効距離（px）

            public const int Padding = 20;                         // コピー開始位置から戻る位置

            // 推奨のフォルダ名
            public const string RecommendFolderName = "recommend";
            // コンテンツ設定用のフォルダ名
            public const string SconfigFolderName = "sconfig";

            // コンテンツ設定用XMLファイル名
            public const string ContentsSettingsXml = "settings.xml";

            // CaptureRegionFrameDialogの寸法保存時に参照する属性名
            public const string CaptureRegionFrameSetting = "CaptureRegionFrameSetting";

            /// <summary>
            /// One-character suffixes that tell capture images from recommended images in file
            /// names.
            /// </summary>
            public const char CaptureImageSuffixChar = 'C';
            public const char RecommendedImageSuffixChar = 'S';
            /// <summary>
            /// A custom DateTime format that always yields 16 characters. The milliseconds keep
            /// names made within the same second apart.
            /// </summary>
            public const string ImageFileNameFormatOfDate = "yyMMdd_HHmmssfff";

            // 取り込み可能な最小矩形の縦横サイズ
            public const int MinCaptureRegionRectLength = 50;
        }
    }
}
