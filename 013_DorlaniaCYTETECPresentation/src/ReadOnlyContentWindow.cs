using System.Windows;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// 書き込みのないコンテンツ(画像コピー・フラッシュカード・Shockwave)を表示するウィンドウの基底クラス
    /// </summary>
    public class ReadOnlyContentWindow : Window
    {
        /// <summary>
        /// 表示しているファイルのパスを保持します。
        /// </summary>
        public string TargetFilePath;

        /// <summary>
        /// このウィンドウを開いたウィンドウを保持します。
        /// </summary>
        public Window OpenOwner;
    }
}
