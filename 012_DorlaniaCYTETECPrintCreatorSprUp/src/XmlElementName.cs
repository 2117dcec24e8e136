/*
 * Names the XML elements the program uses: print information and settings, layout varieties,
 * answer options with their items, list views with their columns, and one element for each of the
 * upload, QR code and history windows.
 */
namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    public static class XmlElementName
    {
        public const string PrinTInfo = "print_info";
        public const string Settings = "settings";
        public const string LayoutVarieties = "layout_varieties";
        public const string LayoutVariety = "layout_varieties";
        public const string AnswerOptions = "answer_options";
        public const string AnswerOption = "answer_option";
        public const string UploadWindow = "upload_window";
        public const string QRCodeWindow = "qrcode_window";
        public const string HistoryWindow = "history_window";
        public const string ListView = "list_view";
        public const string Columns = "columns";
        public const string Column = "column";
    }
}
