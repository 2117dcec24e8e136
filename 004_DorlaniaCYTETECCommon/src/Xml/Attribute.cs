/*
 * Recursively edits one attribute across every element of an XmlNodeList and all of its
 * descendants. Each method visits nodes in document order, acts only on XmlElement nodes and then
 * recurses into ChildNodes. Changes are made in place on the owning XmlDocument.
 */
using System.Xml;
using System.Windows.Forms;

namespace Dorlania.CYTETEC.Common.Xml
{
	/// <summary>
	/// XML属性編集クラス
	/// </summary>
	public static class Attribute
	{
		#region 属性値を又の要素に追加する
		/// <summary>
		/// 属性値を又の要素に追加する
		/// </summary>
		/// <param name="parentNodeList">親ノードの子ノードリスト</param>
		/// <param name="attName">属性名</param>
		/// <param name="attValue">属性値</param>
		public static void AddAttributeData(XmlNodeList parentNodeList, string attName, string attValue)
		{
			// SetAttribute adds or overwrites, so every element at every depth ends with the same
			// value.
			foreach (XmlNode childNode in parentNodeList)
			{
				// 要素線の場合のみ処理
				if (childNode is XmlElement)
				{
					((XmlElement)childNode).SetAttribute(attName, attValue);
					// 子ノードの子ノードリスト取得
					if (childNode.HasChildNodes)
					{
						AddAttributeData(childNode.ChildNodes, attName, attValue);
					}
				}
			}
		}
		#endregion

		#region xmlの属性値をすべて削除する
		/// <summary>
		/// xmlの属性値をすべて削除する
		/// </summary>
		/// <param name="parentNodeList">親ノードの子ノードリスト</param>
		/// <param name="attName">属性名</param>
		public static void DeleteAttributeData(XmlNodeList parentNodeList, string attName)
		{
			foreach (XmlNode childNode in parentNodeList)
			{
				// 要素線の場合のみ処理
				if (childNode is XmlElement)
				{
					((XmlElement)childNode).RemoveAttribute(attName);
					// 子ノードの子ノードリスト取得
					if (childNode.HasChildNodes)
					{
						DeleteAttributeData(childNode.ChildNodes, attName);
					}
				}
			}
		}
		#endregion

		#region 属性値にIDを付加する
		/// <summary>
		/// 属性値にIDを付加する
		/// </summary>
		/// <param name="parentNodeList">親ノードの子ノードリスト</param>
		/// <param name="attName">属性名</param>
		/// <param name="id">開始ID</param>
		/// <param name="isTopOnly">トップ要素のみ付加フラグ true：付加する false：末端まで付加する</param>
		public static void AddAttributeIdData(XmlNodeList parentNodeList, string attName, int id = 1, bool isTopOnly = false)
		{
			foreach (XmlNode childNode in parentNodeList)
			{
				// 要素線の場合のみ処理
				if (childNode is XmlElement)
				{
					((XmlElement)childNode).SetAttribute(attName, id.ToString());
					id++;
					// 子ノードの子ノードリスト取得
					if (childNode.HasChildNodes && !isTopOnly)
					{
						AddAttributeIdData(childNode.ChildNodes, attName, id, false);
						id += childNode.SelectNodes(".//*").Count;
					}
				}
			}
		}
		#endregion

		#region parentNodeList以下の要素にある属性値に文字列を追加する
		/// <summary>
		/// parentNodeList以下の要素にある属性値に文字列を追加する
		/// </summary>
		/// <param name="parentNodeList">親ノードの子ノードリスト</param>
		/// <param name="targetAttributeName">対象の属性名</param>
		/// <param name="joinData">結合データ</param>
		/// <param name="isFront">挿入位置指定 true：前 false：後</param>
		public static void JoinAttributeStringData(XmlNodeList parentNodeList, string targetAttributeName, string joinData, bool isFront = true)
		{
			foreach (var childNode in parentNodeList)
			{
				// 要素線の場合のみ処理
				XmlElement tempChildNode = childNode as XmlElement;
				if (tempChildNode != null)
				{
					string strChild = tempChildNode.GetAttribute(targetAttributeName);
					// GetAttribute returns "" for a missing attribute, so elements without it, or
					// with an empty value, are left unchanged.
					if (!string.IsNullOrEmpty(strChild))
					{
						if (isFront)
						{
							// With joinData "x_" and value "12" the result is "x_12"; with isFront
							// false it is "12x_".
							tempChildNode.SetAttribute(targetAttributeName, joinData + strChild);
						}
						else
						{
							tempChildNode.SetAttribute(targetAttributeName, strChild + joinData);
						}
					}
					// 子ノードの子ノードリスト取得
					if (tempChildNode.HasChildNodes)
					{
						JoinAttributeStringData(tempChildNode.ChildNodes, targetAttributeName, joinData, isFront);
					}
				}
			}
		}
		#endregion

		#region 属性値に他の属性値を追加する先頭につける
		/// <summary>
		/// 属性値に他の属性値を追加する先頭につける
		/// </summary>
		/// <param name="parentNodeList">親ノードの子ノードリスト</param>
		/// <param name="targetAttributeName">対象の属性名</param>
		/// <param name="copyAttributeName">コピーする属性名</param>
		public static void JoinAttributeData(XmlNodeList parentNodeList, string targetAttributeName, string copyAttributeName, bool isFront = true, string betweenInsertString = "", string frontInsertString = "", string backInsertString = "")
		{
			foreach (var childNode in parentNodeList)
			{
				// 要素線の場合のみ処理
				XmlElement tempChildNode = childNode as XmlElement;
				if (tempChildNode != null)
				{
					string strChild = tempChildNode.GetAttribute(targetAttributeName);
					// Stays "" when no copy attribute is named; a named but missing attribute also
					// reads as "".
					string strCopy = "";
					if (!string.IsNullOrEmpty(copyAttributeName))
					{
						strCopy = tempChildNode.GetAttribute(copyAttributeName);
					}
					else
					{
						// Without a copy attribute the separator is dropped, so only the front and
						// back strings are added, and the cleared value is what the children
						// receive.
						betweenInsertString = "";
					}
					// GetAttribute never returns null, so every element gets the target set.
					// Example: target "A", copy "B", separator "-" gives "B-A" with isFront, or
					// "A-B" without it. An element that lacks the target gets "B-".
					if (strChild != null)
					{
						if (isFront)
						{
							tempChildNode.SetAttribute(targetAttributeName, frontInsertString + strCopy + betweenInsertString + strChild + backInsertString);
						}
						else
						{
							tempChildNode.SetAttribute(targetAttributeName, frontInsertString + strChild + betweenInsertString + strCopy + backInsertString);
						}
					}
					// 子ノードの子ノードリスト取得
					if (tempChildNode.HasChildNodes)
					{
						// Children receive the copy attribute name, so every level looks up
						// the same attribute.
						JoinAttributeData(tempChildNode.ChildNodes, targetAttributeName, copyAttributeName, isFront, betweenInsertString, frontInsertString, backInsertString);
					}
				}
			}
		}
		#endregion

		#region 属性値に他の属性値をコピーする
		/// <summary>
		/// 属性値に他の属性値をコピーする
		/// </summary>
		/// <param name="parentNodeList">親ノードの子ノードリスト</param>
		/// <param name="targetAttributeName">コピー先の属性名</param>
		/// <param name="copyAttributeName">コピーするもとの属性名</param>
		public static void CopyAttributeData(XmlNodeList parentNodeList, string targetAttributeName, string copyAttributeName)
		{
			foreach (var childNode in parentNodeList)
			{
				// 要素線の場合のみ処理
				XmlElement tempChildNode = childNode as XmlElement;
				if (tempChildNode != null)
				{
					string strCopy = "";
					if (!string.IsNullOrEmpty(copyAttributeName))
					{
						strCopy = tempChildNode.GetAttribute(copyAttributeName);
						// Overwrites the target with the copy attribute's value, or "" when that
						// attribute is missing; an empty copyAttributeName sets nothing, but
						// recursion still continues.
						tempChildNode.SetAttribute(targetAttributeName, strCopy);
					}
					// 子ノードの子ノードリスト取得
					if (tempChildNode.HasChildNodes)
					{
						// As in JoinAttributeData, the copy attribute name is passed down.
						CopyAttributeData(tempChildNode.ChildNodes, targetAttributeName, copyAttributeName);
					}
				}
			}
		}
		#endregion
	}
}
