/*
 * Shows the history dialog as a modal child of a native window and hands the chosen paths back to
 * the caller. OpenedPrinTPathList must be set before ShowDialog so the dialog can mark files that
 * are already open. SelectedPrinTPathList is updated only when the dialog returns true; otherwise
 * it keeps its previous value.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    /// <summary>
    /// ＩＰまたはＳＰＲファイル履歴メインクラス
    /// </summary>
    public class SprHistoryMain
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SprHistoryMain()
        { }

        /// <summary>
        /// 既に開いているプリントＴ一覧を取得・設定
        /// </summary>
        public List<string> OpenedPrinTPathList { get; set; }

        /// <summary>
        /// 選択されたプリントＴ一覧を取得
        /// </summary>
        public List<string> SelectedPrinTPathList { get; private set; }

        /// <summary>
        /// ウィンドウを表示
        /// </summary>
        /// <param name="hwndOwner">親ウィンドウのハンドル</param>
        /// <returns>OK を選んだ時（ファイルが開けた時）に真</returns>
        public bool? ShowDialog(IntPtr hwndOwner)
        {
            var dlg = new SprHistoryWindow();
            new WindowInteropHelper(dlg).Owner = hwndOwner;
            // When centring over the native owner fails, the dialog is centred on the screen
            // instead.
            if (!Win32Api.SetCenterPositionNativeOwner(hwndOwner, dlg))
            {
                dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            dlg.ShowInTaskbar = false;
            dlg.OpenedPrinTPathList = OpenedPrinTPathList;
            bool? ret = null;
            try
            {
                ret = dlg.ShowDialog();
                if (ret != true) return ret;
                SelectedPrinTPathList = dlg.SelectedPrinTPathList;
            }
            catch (Exception ex)
            {
                // Any exception from the dialog is shown to the user and reported as null, the
                // same result as a cancelled dialog.
                MessageBox.Show(ex.Message, Properties.Resources.APPLICATION_NAME);
                ret = null;
            }
            return ret;
        }
    }
}
