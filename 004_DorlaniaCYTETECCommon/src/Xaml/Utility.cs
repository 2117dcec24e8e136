/*
 * Wraps DesignerProperties.GetIsInDesignMode so callers can skip runtime-only work while an
 * element is hosted by a XAML designer.
 */
using System.Windows;
using System.ComponentModel;

namespace Dorlania.CYTETEC.Common.Xaml
{
	public static class Utility
	{
		#region デザインモードか判定する
		/// <summary>
		/// デザインモードか判定する
		/// </summary>
		/// <param name="obj">WPFオブジェクト</param>
		/// <returns>true：デザインモードの場合</returns>
		public static bool IsInDesignMode(DependencyObject obj)
		{
			return DesignerProperties.GetIsInDesignMode(obj);
		}
		#endregion
	}
}
