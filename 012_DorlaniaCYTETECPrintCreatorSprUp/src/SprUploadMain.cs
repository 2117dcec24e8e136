/*
 * Runs the upload flow against a native owner window. The upload dialog receives SprInfo, and only
 * if it returns true is SprInfo replaced by the dialog's copy and a completion dialog shown for
 * it. The return value is the upload dialog's result; the completion dialog's result is ignored.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    /// <summary>
    /// プリントＩＤを発行するメインクラス
    /// </summary>
    public class SprUploadMain
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SprUploadMain()
        {
        }

        /// <summary>
        /// ウィンドウを表示
        /// </summary>
        /// <param name="hwndOwner">親ウィンドウのハンドル</param>
        /// <returns>OK を選んだ時（ファイルが開けた時）に真</returns>
        public bool? ShowDialog(IntPtr hwndOwner)
        {
            var dlg = new SprUploadWindow();
            dlg.SprInfo = SprInfo;
            new WindowInteropHelper(dlg).Owner = hwndOwner;
            if (!Win32Api.SetCenterPositionNativeOwner(hwndOwner, dlg))
            {
                dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            dlg.ShowInTaskbar = false;
            bool? ret = null;
            try
            {
                ret = dlg.ShowDialog();
                if (ret != true) return ret;
                SprInfo = dlg.SprInfo;
                var win = new SprUploadCompletedWindow();
                win.SprInfo = SprInfo;
                // The completion window's license flag is the inverse of ForTeacher and is not
                // read from a license file.
                win.IsLicenseValid = !SprInfo.ForTeacher;
                new WindowInteropHelper(win).Owner = hwndOwner;
                if (!Win32Api.SetCenterPositionNativeOwner(hwndOwner, win))
                {
                    win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
                win.ShowInTaskbar = false;
                win.ShowDialog();

            }
            catch (Exception ex)
            {
                // An exception after SprInfo was replaced leaves the new value in place while the
                // method returns null.
                MessageBox.Show(ex.Message, Properties.Resources.APPLICATION_NAME);
                ret = null;
            }
            return ret;
        }

        /// <summary>
        /// SPR　ファイル情報 を取得・設定
        /// </summary>
        public SprFileInfo SprInfo { get; set; }
    }
}
