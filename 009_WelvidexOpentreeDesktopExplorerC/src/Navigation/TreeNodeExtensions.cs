/*
 * Extension helpers on tree nodes. One builds a UNC-style path from a node's hierarchy; the other
 * maps a node to its instance id, with null and root-level nodes mapping to zero.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Welvidex.Opentree.Desktop.Common;
    using System;
    using System.Linq;

    internal static class TreeNodeExtensions
    {
        public static string GetPath(this ITreeNodeViewModel node)
        {
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }
            // Joins the hierarchy names, in the order GetHierarchy yields them, after a leading
            // double backslash: names A, B, C give \\A\B\C.
            return "\\\\" + string.Join("\\", node.GetHierarchy().Select(i => i.Name));
        }

        /// <summary>
        /// Unlike GetPath, a null node returns 0 here rather than throwing.
        /// </summary>
        public static long GetInstanceId(this ITreeNodeViewModel node)
        {
            if (node == null)
            {
                return 0L;
            }
            if (node is IRootNode)
            {
                return 0L;
            }

            if (node is IFavouritesRootNode)
            {
                return 0L;
            }
            // An instance node is its own instance, so its Id is returned; folders, sets and
            // favourites expose an InstanceId instead.
            if (node is IInstanceNode)
            {
                return node.Id;
            }
            if (node is IFolderNode folder)
            {
                return folder.InstanceId;
            }
            else if (node is ISetNode set)
            {
                return set.InstanceId;
            }
            else if (node is IFavouriteNode favNode)
            {
                return favNode.InstanceId;
            }
            else
            {
                // Any node type not handled above throws rather than mapping to zero.
                throw new UnknownNodeTypeException();
            }
        }
    }
}
