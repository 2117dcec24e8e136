/*
 * Centers a WPF window over a native window known only by its handle. The owner's screen rectangle
 * is read in physical pixels, and its center is scaled to WPF device-independent units using the
 * screen's horizontal DPI. The target's size is then capped to the work area, and Left and Top are
 * set from that center. It returns false only when the target is null or the rectangle cannot be
 * read.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Dorlania.CYTETEC.PrintCreator.SprUploader
{
    public class Win32Api
    {

        [DllImport("user32.dll")]
        private static extern int GetWindowRect(IntPtr hwnd, ref RECT lpRect);

        /// <summary>
        /// WindowのオーナーがネイティブWindow（HWNDラップしているもの）の場合
        /// ネイティブオーナーウィンドウのハンドルを指定した呼び出し側のウィンドウに渡して
        /// 見た目上親ウィンドウの中央に配置する
        /// </summary>
        /// <param name="ownerHwnd">Nativeオーナーウィンドウのハンドル</param>
        /// <param name="targetWindow">自分のウィンドウ</param>
        public static bool SetCenterPositionNativeOwner(IntPtr ownerHwnd, Window targetWindow)
        {
            if (null == targetWindow) { return false; }

            RECT parentRect = new RECT();

            // GetWindowRect returns zero on failure; returning here leaves the target window
            // untouched.
            if (GetWindowRect(ownerHwnd, ref parentRect) == 0) { return false; }

            // Manual placement makes WPF honor the Left and Top assigned below.
            targetWindow.WindowStartupLocation = WindowStartupLocation.Manual;

            // 現在の画面座標系の拡大率 (通常 1 が 96DPI、2 が 192 DPI) を計算。
            double DpiWidthFactor = 0.0;
            using (Graphics gr = Graphics.FromHwnd(IntPtr.Zero))
            {
                DpiWidthFactor = gr.DpiX;
            }

            // At 144 DPI this gives 96 / 144 ≈ 0.667, so a pixel center of 900 maps to 600 units.
            double UnitPixcel = 96 / DpiWidthFactor;

            //画面サイズがターゲットウィンドウのサイズより小さい場合は、補正する
            targetWindow.Width = Math.Min(targetWindow.Width, SystemParameters.WorkArea.Width);
            targetWindow.Height = Math.Min(targetWindow.Height, SystemParameters.WorkArea.Height);

            //表示したいウィンドウの中心座標を親ウィンドウから計算
            int parentX = (parentRect.right - parentRect.left) / 2 + parentRect.left;
            int parentY = (parentRect.bottom - parentRect.top) / 2 + parentRect.top;

            //ターゲットウィンドウの位置を計算
            int targetX = (int)((double)parentX * UnitPixcel) - (int)(targetWindow.Width / 2);
            // The vertical position reuses the horizontal DPI factor.
            int targetY = (int)((double)parentY * UnitPixcel) - (int)(targetWindow.Height / 2);

            //ターゲットウィンドウの位置情報に計算結果を格納
            targetWindow.Left = targetX;
            targetWindow.Top = targetY;

            return true;
        }

        /// <summary>
        /// The field order left, top, right, bottom must match the native RECT layout that
        /// GetWindowRect fills.
        /// </summary>
        private struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
    }
}
