/*
 * Visual-tree and TreeView helpers for WPF. GetVisualParent and GetNearestContainer climb through
 * VisualTreeHelper.GetParent, and GetVisualChild searches depth-first downward.
 * ExpandSubContainers and SearchSelectItem walk a TreeView through ItemContainerGenerator, so they
 * only reach items whose containers have been generated.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Dorlania.CYTETEC.Common.Xml;
namespace Dorlania.CYTETEC.Common.Object
{
	/// <summary>
	/// コントロールクラス
	/// </summary>
	public static class Control
	{
		#region ツリービューのノードを展開する/たたむ
		/// <summary>
		/// Tests obj itself first, so an obj that already is parentItem is returned; climbing stops
		/// at the root, giving null when nothing matches.
		/// </summary>
		public static parentItem GetVisualParent<parentItem>(DependencyObject obj) where parentItem : DependencyObject
		{
			DependencyObject parent = obj;
			while (parent != null)
			{
				if (parent is parentItem)
				{
					break;
				}
				else
				{
					try
					{
						// GetParent throws for objects that are not visuals, such as content
						// elements; the catch turns that into the default (null) result.
						parent = VisualTreeHelper.GetParent(parent);
					}
					catch
					{
						return default(parentItem);
					}
				}
			}
			return parent as parentItem;
		}

		/// <summary>
		/// Depth-first pre-order: each child is tested before its descendants and the first match
		/// in child order wins; obj itself is never returned.
		/// </summary>
		public static childItem GetVisualChild<childItem>(this DependencyObject obj) where childItem : DependencyObject
		{
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(obj, i);

				if (child != null && child is childItem) return (childItem)child;
				childItem childOfChild = GetVisualChild<childItem>(child);
				if (childOfChild != null) return childOfChild;
			}
			return null;
		}

		/// <summary>
		/// ツリービューのノードを展開する/たたむ
		/// </summary>
		/// <param name="parentContainer">親ノード</param>
		/// <param name="expand">ツリーの展開フラグ</param>
		public static void ExpandSubContainers(ItemsControl parentContainer, bool expand)
		{
			// Containerに格納されているアイテム群を取得する
			foreach (var item in parentContainer.Items)
			{
				// アイテムに対応する形で格納されているContainerを取得する
				var currentContainer =
				parentContainer.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;

				// Containerが下部にアイテムを要素として持つ場合は中の要素を再起呼び出しで
				// それぞれあけていく
				if (currentContainer != null && currentContainer.Items.Count > 0)
				{
					// 対象Containerを展開する
					currentContainer.IsExpanded = expand;
					if (expand)
					{
						// Containerが中の要素の読み込みを完了しているか確認する
						if (currentContainer.ItemContainerGenerator.Status !=
								System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
						{
							// 読み込みが完了していない場合はイベントに
							// 読み込み完了後の動作を登録し待機する
							currentContainer.ItemContainerGenerator.StatusChanged +=
							delegate (object sender, EventArgs e)
							{
								// The handler stays attached, so it runs again on every later
								// StatusChanged of that generator.
								ExpandSubContainers(currentContainer, expand);
							};
						}
						else
						{
							// 完了している場合は再帰で再展開処理開始
							ExpandSubContainers(currentContainer, expand);
						}
					}
					else
					{
						// Collapsing recurses without waiting for generation; only containers that
						// already exist are reached.
						ExpandSubContainers(currentContainer, expand);
					}

				}

			}
		}

		/// <summary>
		/// ツリービューの選択ノードを検索する
		/// </summary>
		/// <param name="parentContainer">検索対象のコンポーネント</param>
		/// <returns>検索結果 null：対象無し</returns>
		public static TreeViewItem SearchSelectItem(ItemsControl parentContainer)
		{
			TreeViewItem result = new TreeViewItem();
			// Containerに格納されているアイテム群を取得する
			foreach (var item in parentContainer.Items)
			{
				// アイテムに対応する形で格納されているContainerを取得する
				var currentContainer =
				parentContainer.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
				// A single item without a generated container ends the whole search with null,
				// even if later siblings hold the selection.
				if (currentContainer == null)
				{
					return null;
				}
				// 条件を満たしていたら対象Containerの処理を呼ぶ
				if (currentContainer.IsSelected)
				{
					return currentContainer;
				}

				// Containerが下部にアイテムを要素として持つ場合は中の要素を再起呼び出しで
				// それぞれあけていく
				if (currentContainer != null && currentContainer.Items.Count > 0)
				{
					// A node is checked before its descendants, and its whole subtree is searched
					// before the next sibling.
					result = SearchSelectItem(currentContainer);
					if (result != null)
					{
						return result;
					}
				}

			}
			return null;
		}
		#endregion

		#region 最も近いコンテナを取得する
		/// <summary>
		/// 最も近いTreeViewItemを取得する
		/// </summary>
		/// <param name="element">BringIntoViewメソッドで使用される要素</param>
		/// <returns></returns>
		public static TreeViewItem GetNearestContainer(UIElement element)
		{
			// コンテナが見つかるまでビジュアルツリーを上に辿っていく
			TreeViewItem container = element as TreeViewItem;
			// Climbs from element itself and stops at the first TreeViewItem, or when a parent is
			// not a UIElement, in which case null is returned.
			while ((container == null) && (element != null))
			{
				element = VisualTreeHelper.GetParent(element) as UIElement;
				container = element as TreeViewItem;
			}
			return container;
		}
		#endregion
	}
}
