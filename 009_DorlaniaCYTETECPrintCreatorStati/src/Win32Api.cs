/*
 * Centers a WPF window over a native owner window known only by its handle. The owner's screen
 * rectangle comes from user32 GetWindowRect in physical pixels, is scaled to WPF logical units
 * using the desktop's horizontal DPI, and the target's Left and Top are then set by hand.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace Dorlania.CYTETEC.PrintCreator.Statistics
{
    /// <summary>
    /// API定義クラス
    /// </summary>
    public class Win32Api
    {
        /// <summary>
        /// 指定したウィンドウの大きさを RECT 構造体にコピーします。
        /// このレクトは、画面の左上隅を原点 として画面座標で表される。
        /// </summary>
        /// <param name="hwnd">ウィンドウのハンドル。</param>
        /// <param name="lpRect">ウィンドウの矩形を受け取る構造体。</param>
        /// <returns>成功:非ゼロ  失敗:ゼロ</returns>
        [DllImport("user32.dll")]
        private static extern int GetWindowRect(IntPtr hwnd, ref RECT lpRect);

        /// <summary>
        /// 矩形参照変数の定義
        /// </summary>
        private struct RECT
        {
            /// <summary>
            /// Field order must stay left, top, right, bottom, because the struct is marshalled by
            /// reference into the native rectangle.
            /// </summary>
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// 指定されたウィンドウを親ウィンドウの中央に配置する
        /// </summary>
        /// <param name="ownerHwnd">親ウィンドウのハンドル</param>
        /// <param name="targetWindow">指定されたウィンドウを配置する</param>
        /// <returns>成功:true 失敗:false</returns>
        public static bool SetCenterPositionNativeOwner(IntPtr ownerHwnd, Window targetWindow)
        {
            if (targetWindow == null)
            {
                // A null window is rejected before any native call.
                return false;
            }
            RECT ownerRect = new RECT();
            if (GetWindowRect(ownerHwnd, ref ownerRect) == 0)
            {
                // A zero return means the owner rectangle could not be read, so the window is left
                // unchanged.
                return false;
            }
            // Manual is needed so the Left and Top set below are honored.
            targetWindow.WindowStartupLocation = WindowStartupLocation.Manual;
            double dpi = 0;
            //dpi取得方法：System.Drawing.Graphicsオブジェクトの生成.

            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero)) 
            { 
              dpi = graphics.DpiX; 
            }
            // At 144 DPI this gives 96/144, about 0.667.
            double yahooDpi = 96 / dpi; 

            //親ウィンドウの中心線算出、Windowハンドルで取得するLeftとTopは物理ピクセル表記なのでまずLogicalUnitに変換する
            int converterLeft = (int)(((ownerRect.right - ownerRect.left) / 2 + ownerRect.left) * yahooDpi);
            // Owner left 100 and right 1100 give (1000/2+100)=600 physical pixels, or 400 logical
            // units at 144 DPI.
            int converterTop = (int)(((ownerRect.bottom - ownerRect.top) / 2 + ownerRect.top) * yahooDpi);
            //WPFウィンドウの高さ、幅はLogicalUnit表記なのでそのまま使う
            targetWindow.Left = converterLeft - (int)(targetWindow.Width / 2);
            targetWindow.Top = converterTop - (int)(targetWindow.Height / 2);
            return true;
        }

    }
}
