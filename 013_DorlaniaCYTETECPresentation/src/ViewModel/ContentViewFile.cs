namespace Dorlania.CYTETEC.Presentation.ViewModel
{
    /// <summary>
    /// システム設定ファイル(config.xml)
    /// </summary>
    public static class ContentViewFile
    {
        /// <summary>
        /// 設定ファイルの先頭に書き込むコメント
        /// </summary>
        public const string VERSION = "このデータは プレゼンテーションのシステム設定ファイルです。直接編集しないでください。";
    }
}
