/*
 * Produces a " (n)" suffix for a tree node label, where n counts the element children named "item"
 * of the XmlElement bound as the TreeViewItem's Header.
 */
using System;
using System.Xml;
using System.Windows.Data;
using System.Windows.Controls;
using System.Globalization;

namespace Dorlania.CYTETEC.Presentation.Common.Converter
{
	//アイテム数表示コンバータ
	public class TreeViewItemCoutConverter : IMultiValueConverter
	{
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			string itemString = "";
			// The node must arrive as the second binding value. Anything that is not a
			// TreeViewItem, or a header that is not an XmlElement, yields an empty suffix.
			TreeViewItem treeItem = values[1] as TreeViewItem;

			if (treeItem == null)
				return itemString;
            
			int itemCount = 0;

			XmlElement mixedCell = treeItem.Header as XmlElement;

			if (mixedCell == null)
				return itemString;

			// Only element children are counted; text or comment
			// nodes are skipped.
			foreach (XmlNode itemElement in mixedCell)
			{
				if (itemElement.NodeType == XmlNodeType.Element && itemElement.Name == "item")
					itemCount++;
			}

			// With no items the suffix stays empty, and with 3 item children it becomes " (3)".
			if (itemCount > 0)
			{
				itemString = " (" + itemCount + ")";
			}
			return itemString;
		}

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			string[] array = value.ToString().Split(',');
			return array;
		}
	}
}
