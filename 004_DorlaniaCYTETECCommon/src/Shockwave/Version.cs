/*
 * Checks whether the COM controls registered under two fixed CLSIDs are installed and at least a
 * requested version. Each check first confirms the CLSID key under HKEY_CLASSES_ROOT through
 * existsGuid. It then creates an instance, invokes a member late-bound to get a version string,
 * and releases the COM object. Finally it parses the leading major.minor part as a double for
 * comparison. Any failure or exception yields false.
 */
using Microsoft.Win32;
using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Dorlania.CYTETEC.Common.Shockwave
{
	/// <summary>
	/// Axchockwaveのバージョン判定用
	/// </summary>
	public class Version
	{
		//// Axchockwaveの確認用
		public static bool CheckAxFlashVersion(double version)
		{
			// フラッシュランタイムが入っていないPCの場合は、判定無しでFalseで返す。
			if (GlobalMethod.WithoutFlashPlayer) return false;

			// CLSIDもしくはGUIDは、FlashPlayerプログラムのIDです。バージョンによって異なることもあります。
			string guidString = "D27CDB6E-AE6D-11cf-96B8-444553540000";
			// The registry probe comes first because Type.GetTypeFromCLSID returns a type even for
			// a CLSID that is not registered; only creation would fail.
			bool clsidExists = existsGuid(guidString);
			if (!clsidExists) { return false; };
			//アプリケーション実体を扱うための型取得
			Type axShcokwaveType = Type.GetTypeFromCLSID(new Guid(guidString));
			if (axShcokwaveType == null) { return false; };

			//アプリケーションのインスタンスを格納する変数
			object instanceObject = null;
			try
			{
				//プラグインの生成
				instanceObject = Activator.CreateInstance(axShcokwaveType);

				if (instanceObject == null) { return false; };
				//バージョン情報を取得
				string versionString = (string)instanceObject.GetType().InvokeMember("GetVariable",
					BindingFlags.InvokeMethod,
					null,
					instanceObject,
					new object[] { "$version" });
				//プラグインを解放

				if (instanceObject != null) { System.Runtime.InteropServices.Marshal.ReleaseComObject(instanceObject); };
				//最初のカンマを小数点に変換
				//例）WIN 10,0,17,68 を WIN 10.0,17,68 に変換

				string pattern = "\\,";
				string replacement = ".";
				var regex = new Regex(pattern);
				versionString = regex.Replace(versionString, replacement, 1);

				//バージョン毎に分割
				string[] chkverStrAry = versionString.Split(',');

				if (chkverStrAry.Length == 0) { return false; };

				// $versionで取れる文字列の例
				// LNX 11,1,102,64
				//WIN 11,1,102,55
				//	MAC 11,1,102,55

				// 先頭の「WIN 」を除いた数値のみ取る
				double findversion = double.Parse(chkverStrAry[0].ToUpper().Replace("WIN ", ""));

				// Both sides are scaled by 100 and truncated, so two decimal places are compared:
				// installed 11.1 against required 10.2 gives 1110 versus 1020, which passes.
				if ((int)(findversion * 100) < (int)(version * 100))
				{
					return false;
				}
			}
			catch
			{
				if (instanceObject != null) { System.Runtime.InteropServices.Marshal.ReleaseComObject(instanceObject); };
				return false;
			}

			return true;
		}

		// Shockwaveの確認用
		public static bool CheckShockwaveVersion(double version)
		{
			// CLSIDもしくはGUIDは、Shockwave PlayerプログラムのIDです。バージョンによって異なることもあります。
			string guidString = "166B1BCA-3F9C-11CF-8075-444553540000";
			bool clsidExists = existsGuid(guidString);
			if (!clsidExists) { return false; };
			//アプリケーション実体を扱うための型取得
			Type axShcokwaveType = Type.GetTypeFromCLSID(new Guid(guidString));
			if (axShcokwaveType == null) { return false; };

			//アプリケーションのインスタンスを格納する変数
			object instanceObject = null;
			try
			{
				//プラグインの生成
				instanceObject = Activator.CreateInstance(axShcokwaveType);

				if (instanceObject == null) { return false; };
				//バージョン情報を取得
				string versionString = (string)instanceObject.GetType().InvokeMember("ShockwaveVersion",
					BindingFlags.InvokeMethod,
					null,
					instanceObject,
					new object[] { "$version" });
				//プラグインを解放

				if (instanceObject != null) { System.Runtime.InteropServices.Marshal.ReleaseComObject(instanceObject); };
				//最初の小数点以降のドットをカンマに変換
				//例）10.1.r102 を 10.1,r102 に変換
				string pattern = @"\.";
				string replacement = ",";
				Regex rep = new Regex(pattern);
				Match m = rep.Match(versionString);
				versionString = rep.Replace(versionString, replacement, -1, m.Index + 1);

				//バージョン毎に分割
				string[] chkverStrAry = versionString.Split(',');

				if (chkverStrAry.Length == 0) { return false; };

				// バージョンを少数点あり(double)で比較
				double findversion = double.Parse(chkverStrAry[0]);
				if ((int)(findversion * 100) < (int)(version * 100))
				{
					return false;
				}
			}
			catch
			{
				if (instanceObject != null) { System.Runtime.InteropServices.Marshal.ReleaseComObject(instanceObject); };
				return false;
			}

			return true;
		}

		private static bool existsGuid(string guidString)
		{
			try
			{
				// OpenSubKey opens read-only and returns null when the key is missing; the key
				// handle is disposed right after the check.
				using (RegistryKey key = Registry.ClassesRoot.OpenSubKey("CLSID\\{" + guidString + "}"))
				{
					if (key == null)
					{
						return false;
					};
				};
			}
			catch { return false; };

			return true;
		}
	}
}
