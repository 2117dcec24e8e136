/*
 * Shared constants, numeric digit helpers and process-wide flags. ConstMembers groups string
 * constants for file names, paths and XML element and attribute names, using nested structs as
 * namespaces. NumFormat builds the largest or smallest value that a digit count allows and checks
 * digit counts through ToString. GlobalMethod holds static flags set and read elsewhere, for
 * example WithoutFlashPlayer, which Shockwave.Version.CheckAxFlashVersion reads before doing any
 * work.
 */
using System.Linq;

namespace Dorlania.CYTETEC.Common
{
	public class ConstMembers
	{
		public struct SystemDefaultValueList
		{
			public const string PrtExtension = ".prt";
			/// <summary>
			/// Combined with the executing assembly's directory in InstallInfo.Startable, this
			/// points two levels up from that directory.
			/// </summary>
			public const string DataPath = "../../Data";
		}
		public struct SystemFileList
		{
			public const string BlankSwf = "blank";
			public const string PresentationXml = "presentation.xml";
			public const string JmathListXml = "JMathList.xml";
		}
		public struct XmlAttributeName
		{
			public const string PageNo = "pageno";
			public const string Print = "print";
			public const string Presen = "presen";
			public const string AsOldPrint = "asoldprint";
			public const string Type = "type";
			public const string Select = "select";
			public const string Name = "name";
			public const string Number = "number";
			public const string Count = "count";
			public const string GroupId = "GroupId";
		}
		public struct XmlAttributeValue
		{
			public const string True = "true";
			public const string False = "false";
			public const string Local = "local";
			public const string Network = "network";
		}
		public struct XmlElementName
		{
			public const string Item = "item";
			public const string Index = "index";
			public const string Book = "book";
			public const string Page = "page";
			public const string Packages = "packages";
			public const string Package = "package";
			public const string Computers = "computers";
			public const string Computer = "computer";
			public const string SerialNumbers = "serial_numbers";
			public const string SerialNumber = "serial_number";

		}
	}

	public class NumFormat
	{
		/// <summary>
		/// 文字列の整数桁数を生成する
		/// </summary>
		/// <param name="places">作成数</param>
		/// <returns>作成結果</returns>
		public static int CreateMaxIntegerPlaces(int places)
		{
			// Builds a string of nines and parses it: 3 gives 999. Ten or more places exceed
			// int.MaxValue, so TryParse fails and 0 is returned.
			if (places < 1)
			{
				return 0;
			}
			string strCreateNum = "";
			for (int i = 0; i < places; i++)
			{
				strCreateNum += "9";
			}
			if (string.IsNullOrEmpty(strCreateNum))
			{
				return 0;
			}
			int createNum;
			if (int.TryParse(strCreateNum, out createNum))
			{
				return createNum;
			}
			return 0;
		}

		/// <summary>
		/// 文字列の少数桁数を生成する
		/// </summary>
		/// <param name="integerPlaces">整数桁数</param>
		/// <param name="decimalPlaces">少数桁数</param>
		/// <returns>作成結果</returns>
		public static double CreateMaxNumPlaces(int integerPlaces, int decimalPlaces)
		{
			if (integerPlaces < 0 || decimalPlaces < 0)
			{
				return 0;
			}
			string strCheckNum = "";
			// Examples: (2,1) builds "99.9", (0,2) builds "0.99", and (3,0) builds "999.0".
			if (integerPlaces == 0)
			{
				strCheckNum += "0.";
			}
			else
			{
				for (int i = 0; i < integerPlaces; i++)
				{
					strCheckNum += "9";
				}
				strCheckNum += ".";
			}
			if (decimalPlaces == 0)
			{
				strCheckNum += "0";
			}
			else
			{
				for (int i = 0; i < decimalPlaces; i++)
				{
					strCheckNum += "9";
				}
			}
			if (string.IsNullOrEmpty(strCheckNum))
			{
				return 0;
			}
			double checkNum;
			if (double.TryParse(strCheckNum, out checkNum))
			{
				return checkNum;
			}
			return 0;
		}
		public static double CreateMinNumPlaces(int decimalPlaces)
		{
			if (decimalPlaces < 0)
			{
				return 0;
			}
			// Smallest positive step for the given decimals: 3 gives 0.001, and 0 gives 0.0.
			string strCheckNum = "0.";
			if (decimalPlaces == 0)
			{
				strCheckNum += "0";
			}
			else
			{
				for (int i = 0; i < decimalPlaces - 1; i++)
				{
					strCheckNum += "0";
				}
				strCheckNum += "1";
			}
			if (string.IsNullOrEmpty(strCheckNum))
			{
				return 0;
			}
			double checkNum;
			if (double.TryParse(strCheckNum, out checkNum))
			{
				return checkNum;
			}
			return 0;
		}

		/// <summary>
		/// 整数桁数のチェックする
		/// </summary>
		/// <param name="targetNum">チェック対象</param>
		/// <param name="places">桁数</param>
		/// <returns>チェック結果</returns>
		public static bool CheckIntegerPlaces(int targetNum, int places)
		{
			if (places < 1)
			{
				return false;
			}
			// Counts characters of ToString, so a minus sign counts as a digit: -99 with places 2
			// returns false.
			if (targetNum.ToString().Length > places)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// 数字の整数及び少数桁数指定のチェックを行う
		/// </summary>
		/// <param name="targetNum">チェック対象</param>
		/// <param name="integerPlaces">整数桁数 指定数（桁数）
		/// 
		/// x=0　未指定 制限しない</param>
		/// <param name="decimalPlaces">少数桁数 指定数（桁数）
		/// x=-1　未指定 制限しない
		/// x=0   制限 少数点制限</param>
		/// <returns>チェック結果</returns>
		public static bool CheckNumPlaces(double targetNum, int integerPlaces, int decimalPlaces)
		{
			if (integerPlaces < -1 || decimalPlaces < -1)
			{
				return false;
			}
			// -1 disables a limit, so with both disabled any number passes without being
			// formatted.
			if (integerPlaces == -1 && decimalPlaces == -1)
			{
				return true;
			}
			// Splits on '.'. Example: 12.345 gives ["12","345"], which fails a two-decimal limit.
			// A whole number such as 5.0 prints as "5", leaving one part.
			string[] targetNumSplit = targetNum.ToString().Split('.');
			int splitCnt = targetNumSplit.Count();
			if (splitCnt > 2 || splitCnt < 1)
			{
				return false;
			}
			if (integerPlaces != -1)
			{
				if (targetNumSplit[0].Length > integerPlaces)
				{
					return false;
				}
			}
			if (decimalPlaces != -1)
			{
				// With no fractional part there is nothing to exceed, so the decimal check passes.
				if (splitCnt != 2)
				{
					return true;
				}
				if (targetNumSplit[1].Length > decimalPlaces)
				{
					return false;
				}
			}
			return true;
		}
	}

	public class GlobalMethod
	{
		/// <summary>
		/// Process-wide flags, false until some caller sets them through the properties below.
		/// </summary>
		static bool withoutFlashPlayer;
		static bool isDemo;

		public static bool WithoutFlashPlayer
		{
			get { return withoutFlashPlayer; }
			set { withoutFlashPlayer = value; }
		}

		public static bool IsDemo
		{
			get { return isDemo; }
			set { isDemo = value; }
		}

	}
}
