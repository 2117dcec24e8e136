namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// カスタムツール(BookSettingData.Toolsの要素)
    /// </summary>
    public class SettingCustomTool
    {
        /// <summary>
        /// ツール名
        /// </summary>
        public string ToolName { get; set; }

        /// <summary>
        /// ツールのファイルのパス
        /// </summary>
        public string ToolPath { get; set; }

        /// <summary>
        /// アイコン名(/Images/のpngファイル名)
        /// </summary>
        public string Icon { get; set; }
    }
}
