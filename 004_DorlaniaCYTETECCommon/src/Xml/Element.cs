/*
 * XML helpers for XPath lookup and string building. SearchXml evaluates a query and returns the
 * first match when it is an element. ConvertEscapeString replaces the five XML special characters
 * with entity references. SingleQuoteConvert builds an XPath string expression that may contain
 * apostrophes, using concat() because an XPath 1.0 literal cannot escape its own quote character.
 */
using System.Xml;

namespace Dorlania.CYTETEC.Common.Xml
{
	public static class Element
	{
		#region 引数のエレメントから指定した検索条件でノードを取得します。
		/// <summary>
		/// 引数のエレメントから指定した検索条件でノードを取得します。
		/// </summary>
		/// <param name="targetElement">検索対象</param>
		/// <param name="SearchQuery">検索条件</param>
		/// <returns>取得結果[ただし1件のみ]</returns>
		public static XmlElement SearchXml(XmlElement targetElement, string SearchQuery)
		{
			XmlElement returnElement = null;
			// A null element or an empty query returns null without evaluating anything.
			if (targetElement == null || string.IsNullOrEmpty(SearchQuery))
			{
				return null;
			}
			try
			{
				// The query is evaluated as given, so quotes inside the
				// query text keep their XPath meaning.
				string targetValue = SearchQuery;
				// Evaluated relative to targetElement; a match that is not an element, such as an
				// attribute or text node, becomes null through the cast, and invalid XPath throws
				// and is caught below.
				returnElement = targetElement.SelectSingleNode(targetValue) as XmlElement;
			}
			catch
			{
				return null;
			}
			return returnElement;
		}

		/// <summary>
		/// 文字列のエスケープを行います。
		/// </summary>
		/// <param name="targetString">エスケープ対象</param>
		/// <returns>エスケープ結果</returns>
		public static string ConvertEscapeString(string targetString)
		{
			string convertString = "";
			string sourceString = targetString;
			for (int i = 0; i < sourceString.Length; i++)
			{
				char targetChar = sourceString[i];
				switch (targetChar)
				{
					case '\'':
						// Each character is handled once, so an existing entity is escaped again:
						// "&lt;" becomes "&amp;lt;".
						convertString += "&apos;";
						break;
					case '"':
						convertString += "&quot;";
						break;
					case '<':
						convertString += "&lt;";
						break;
					case '>':
						convertString += "&gt;";
						break;
					case '&':
						convertString += "&amp;";
						break;
					default:
						convertString += targetChar.ToString();
						break;
				}
			}
			// Only an empty input produces an empty result, which is returned as null; a null
			// argument throws at sourceString.Length.
			if (string.IsNullOrEmpty(convertString))
			{
				return null;
			}
			return convertString;
		}

		/// <summary>
		/// 文字列に「'」が含まれていた場合にconcatを行います。
		/// </summary>
		/// <param name="targetString">[']含まれた場合の例]abc '300' def </param>
		/// <returns>'abc ',"'",'300',"'",' def '</returns>
		public static string SingleQuoteConvert(string targetString)
		{
			// Without apostrophes the result is a plain quoted literal: abc becomes 'abc'.
			string convertString = "'" + targetString + "'";
			try
			{
				string[] splitString = targetString.Split('\'');
				if (splitString.Length > 1)
				{
					int cnt = 0;
					foreach (string st in splitString)
					{
						if (cnt == 0)
						{
							convertString = "concat('" + st + "'";
						}
						else
						{
							// Each apostrophe becomes a double-quoted "'" between pieces: a'b
							// becomes concat('a',"'",'b'). A leading apostrophe yields an empty
							// first piece, concat('',"'",...).
							convertString = convertString + ",\"'\"," + "'" + st + "'";
						}
						cnt++;
					}
					if (string.IsNullOrEmpty(convertString))
					{
						convertString = null;
					}
					else
					{
						convertString = convertString + ")";
					}
				}
			}
			catch
			{
				// A null targetString makes Split throw, so null is returned.
				return null;
			}
			return convertString;
		}
		#endregion
	}
}
