using System.Windows;

namespace Dorlania.CYTETEC.Presentation
{
    /// <summary>
    /// ページ番号入力ウィンドウ
    /// （MyCollectionWindowがオプションを開く前に、開いていれば閉じる）
    /// </summary>
    public class InputPageNoWindow : Window
    {
    }
}
