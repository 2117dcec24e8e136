/*
 * Reports whether one XML node is a strict ancestor of another by walking up the second node's
 * parent chain.
 */
using System;
using System.Xml;

namespace Dorlania.CYTETEC.Presentation.Common.Xml
{
    public static class Node
    {
        /// <summary>
        /// 指定ノードから見た時に、parentのノードが、childのノードに対しての祖先ノードかどうかチェック
        /// </summary>
        /// <param name="parentNode">親ノード</param>
        /// <param name="childNode">子ノード</param>
        /// <returns>true：親ノードが子ノードの祖先ノード</returns>
        public static bool CheckChildNode(XmlNode parentNode, XmlNode childNode)
        {
            // Starts at the child's parent, so a node never counts as its own ancestor.
            for (XmlNode temp = childNode.ParentNode; temp != null; temp = temp.ParentNode)
            {
                if (parentNode.Equals(temp))
                    return true;
            }
            // Reached once the chain runs out without a match, including when childNode has no
            // parent.
            return false;
        }
    }
}
