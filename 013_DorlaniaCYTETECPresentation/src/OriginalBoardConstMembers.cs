/*
 * Declares compile-time string constants for the original-board window: title and tooltip texts, a
 * page-number separator, user messages, the save dialog's filter and title, a COM ProgID, file
 * extensions and an XML object name. Because they are const, the compiler copies each value into
 * the code that uses it, so changing a value affects only code compiled against the new value.
 */
namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// オリジナル板書ウィンドウ（OriginalBoardWindow）で使う定数
    /// </summary>
    public static partial class ConstMembers
    {
        // タイトル・ツールチップ
        public const string OriginalBoardTitle = "【オリジナル板書】";
        public const string ToolTipEdit = "元のファイルを編集";
        public const string ToolTipNextPage = "次のページ";
        public const string ToolTipPreviousPage = "前のページ";
        public const string NoSeparator = "　/　";
        /// <summary>
        /// A bare LF, not Environment.NewLine.
        /// </summary>
        public const string LineFeedString = "\n";

        // メッセージ
        public const string ObjectDataMessage = "このデータはオリジナル板書上に配置したオブジェクトの保存データです。直接編集は行わないでください。";
        public const string FailSaving = "保存に失敗しました。";
        /// <summary>
        /// These messages use \n to break lines inside the message box text.
        /// </summary>
        public const string OriginalBoardChanegeSave = "オリジナル板書が変更されています。\n変更を保存しますか？";
        public const string SourceFileEdited = "元のファイルが編集されています。\n編集した内容でオリジナル板書を更新して保存しますか？";
        public const string FlashError = "Flashから不正な値を受け取りました。";
        public const string ExceptionOccurrence = "エラーが発生しました。";
        public const string ErrorMessageFlash = "Flashとの連携に失敗しました。";
        public const string ConvertError = "ファイルの変換に失敗しました。";
        public const string PdfConvertError = "PDFファイルの変換に失敗しました。";

        // 保存ダイアログ
        public const string FilterSaveSobsData = "オリジナル板書ファイル(*.sobs)|*.sobs";
        public const string SaveFileDialogTitle = "保存するファイル名を入力してください";

        /// <summary>
        /// 一太郎がインストールされているかを調べるProgID（OfficeJtdImageFileConverterが起動するもの）
        /// </summary>
        public const string JtdCheckKind = "JXW.Application";

        // 拡張子
        public const string ExtJpgFile = ".jpg";
        /// <summary>
        /// Like .jpg above, each extension keeps its leading dot, the same form Path.GetExtension
        /// returns, and .jpeg needs its own entry beside .jpg.
        /// </summary>
        public const string ExtJpegFile = ".jpeg";
        public const string ExtGifFile = ".gif";
        public const string ExtBmpFile = ".bmp";
        public const string ExtDocxFile = ".docx";
        public const string ExtPptFile = ".ppt";
        public const string ExtPptxFile = ".pptx";
        public const string ExtXlsFile = ".xls";
        public const string ExtXlsxFile = ".xlsx";
        public const string ExtXpsFile = ".xps";
        public const string ExtPdfFile = ".pdf";

        /// <summary>
        /// 板書データXMLの値
        /// </summary>
        public struct Xml
        {
            /// <summary>
            /// 資料オブジェクトのobjectname
            /// </summary>
            public const string ObjectListMaterial = "Material";
        }
    }
}
