/*
 * Centers a WPF window over a native owner window and keeps it inside the work area of the owner's
 * monitor. SetCenterPositionNativeOwner reads the owner rectangle in physical pixels through
 * GetWindowRect. It divides the center point by the scale from GetSystemDpiScate to get WPF
 * device-independent units. It then clamps the result against GetWorkAreaFromWindow, which
 * converts the monitor work area with the same factor. Both conversions read the DPI of the screen
 * device context, so one system-wide factor is applied whatever monitor the owner is on.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Drawing;

namespace Dorlania.CYTETEC.PrintCreator
{
	public class Win32Api
	{
		[DllImport("user32.dll")]
		static extern int GetWindowRect(IntPtr hwnd, ref RECT lpRect);

		/// <summary>
		/// Mirrors the Win32 rectangle layout: sequential layout with four ints in left, top,
		/// right, bottom order is what lets the marshaller fill it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		[DllImport("user32.dll")]
		static extern IntPtr MonitorFromWindow(IntPtr hwnd, MonitorOptions dwFlags);

		[DllImport("user32.dll")]
		static extern int GetMonitorInfoW(IntPtr hMonitor, ref MONITORINFO lpmi);

		/// <summary>
		/// cbSize must hold the struct size before GetMonitorInfoW is called, which is why
		/// GetWorkAreaFromWindow sets it first.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		struct MONITORINFO
		{
			public uint cbSize;
			public RECT rcMonitor;
			public RECT rcWork;
			public uint dwFlags;
		}

		enum MonitorOptions : uint
		{
			MONITOR_DEFAULTTONULL = 0x00000000,
			MONITOR_DEFAULTTOPRIMARY = 0x00000001,
			MONITOR_DEFAULTTONEAREST = 0x00000002,
		}

		public static bool SetCenterPositionNativeOwner(IntPtr ownerHwnd, Window targetWindow)
		{
			// ターゲットウィンドウがnullであれば何もしない
			if (targetWindow == null)
			{
				return false;
			}

			// Owner情報を取得する
			var ownerRect = new RECT();

			// A zero return means GetWindowRect failed, for example on an invalid handle; the
			// method returns false before the target window is touched.
			if (GetWindowRect(ownerHwnd, ref ownerRect) == 0)
			{
				return false;
			}

            // Manual startup location is needed so that the Left and Top assigned below take
            // effect rather than a computed startup position.
            targetWindow.WindowStartupLocation = WindowStartupLocation.Manual;

            // DPI値を取得する
            double systemDpiScale = 1.0f;
			using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
				systemDpiScale = graphics.DpiX;

			systemDpiScale = GetSystemDpiScate();
			// Ownerの中央に位置する
			var horizCenter = (ownerRect.right - ownerRect.left) / 2 + ownerRect.left;
			var vertCenter = (ownerRect.bottom - ownerRect.top) / 2 + ownerRect.top;
			// Example: owner spanning 0..1920 px at scale 1.5 has its center at 960 px, which is
			// 640 units; a 400-unit-wide target then gets left = 640 - 200 = 440.
			var left = (int)(horizCenter / systemDpiScale) - (int)(targetWindow.Width / 2);
			var top = (int)(vertCenter / systemDpiScale) - (int)(targetWindow.Height / 2);

			// 移動先ワークエリアにクリップする
			Rect workArea = GetWorkAreaFromWindow(ownerHwnd);
			// Min against the right edge is applied first and Max against the left edge last, so a
			// target wider than the work area is pinned to the work area's left edge.
			left = (int)Math.Max(Math.Min(left, workArea.Right - (targetWindow.Width)), workArea.Left);
			top = (int)Math.Max(Math.Min(top, workArea.Bottom - (targetWindow.Height)), workArea.Top);

			// ターゲットウィンドウの位置を移動する
			targetWindow.Left = left;
			targetWindow.Top = top;

			return true;
		}

		public static Rect GetWorkAreaFromWindow(IntPtr ownerHwnd)
		{
			var mi = new MONITORINFO();
			mi.cbSize = (uint)Marshal.SizeOf(typeof(MONITORINFO));
			if (ownerHwnd != IntPtr.Zero)
			{
				var ownerMonitor = MonitorFromWindow(ownerHwnd, MonitorOptions.MONITOR_DEFAULTTONEAREST);
				if (GetMonitorInfoW(ownerMonitor, ref mi) != 0)
				{
					var workArea = new Rect(mi.rcWork.left, mi.rcWork.top,
						mi.rcWork.right - mi.rcWork.left,
						mi.rcWork.bottom - mi.rcWork.top);
					// Converts physical pixels to units by multiplying by 1/scale; a 1920x1040
					// work area at scale 1.5 becomes 1280x693.33.
					double systemDpiScale = 1f / GetSystemDpiScate();
					workArea.Scale(systemDpiScale, systemDpiScale);
					return workArea;
				}
			}
			// Used when the handle is zero or GetMonitorInfoW fails: the primary work area
			// reported by WPF, already in device-independent units.
			return SystemParameters.WorkArea;
		}

		/// <summary>
		/// DPI値を取得する
		/// </summary>
		/// <returns>DPI値</returns>
		public static double GetSystemDpiScate()
		{
			double systemDpiScale = 1.0f;
			using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
				systemDpiScale = graphics.DpiX / 96f;
			return systemDpiScale;
		}
	}
}
