using System;
using System.Windows.Interop;
using System.Windows;
using System.Runtime.InteropServices;
using System.Windows.Media;

namespace Dorlania.CYTETEC.Presentation.Common.DragDrop
{
    /// <summary>
    /// カーソルのX座標、Y座標をVisualに対して取得するためのAPI関連の実装クラス
    /// UIOperationクラスでは使用に耐えないことが判明したので別途実装
    /// </summary>
    public static class CursorInfo
    {
        #region "NowPosition() API"

        /// <summary>
        /// DLL参照
        /// カーソルの現在座標取得API(大域的)
        /// </summary>
        /// <param name="pt">POINT構造体。座標が返されて来る</param>
        [DllImport("user32.dll")]
        static extern void GetCursorPos(out POINT pt);

        /// <summary>
        /// DLL参照:Notice:情報を返すのはPOINT構造体
        /// スクリーン座標からクライアント座標への変換
        /// </summary>
        /// <param name="hwnd">hwnd。</param>
        /// <param name="pt">POINT構造体</param>
        /// <returns>成否</returns>
        [DllImport("user32.dll")]
        static extern int ScreenToClient(IntPtr hwnd, ref POINT pt);

        /// <summary>
        /// カーソルの現在座標を取得する。
        /// カーソルの現在座標取得APIを利用する。
        /// </summary>
        /// <param name="v">座標を取得する基準となるビジュアルオブジェクトを指定。visual, screen</param>
        /// <returns>指定されたビジュアルオブジェクトを基準としたカーソルのX,Y座標</returns>
        public static Point GetNowPosition(Visual v)
        {
            POINT npo;
            GetCursorPos(out npo); //カーソル座標取得

            //ビジュアルオブジェクトに対してクラインアント座標への変換を行う
            HwndSource sc; //※overload 不備の為、listboxについてはnodeFlowPanelに対して取得するの無理だぽ...
            // Yields null when the visual is not connected to a presentation source or is not
            // hosted in an HwndSource, and the Handle access below then throws.
            sc = PresentationSource.FromVisual(v) as HwndSource;
            IntPtr h = sc.Handle;

            // The result is relative to the client area of the hosting window, not to the visual
            // itself. For example, cursor (500,300) with the client origin at (100,50) gives
            // (400,250). Return values are ignored, so a failed call leaves npo unchanged.
            ScreenToClient(h, ref npo); //クライアント座標へ変換

            // These are device pixels, not WPF device-independent units. The two agree only at 96
            // DPI.
            Point p = new Point((double)npo.X, (double)npo.Y);

            return (p);
        }
        #endregion

        /// <summary>
        /// XY座標構造体。座標値は符号付き
        /// APIを呼び出した際は、座標値が返されて来る
        /// </summary>
        private struct POINT
        {
            public int X; //X座標
            public int Y; //Y座標
        }
    }
}
