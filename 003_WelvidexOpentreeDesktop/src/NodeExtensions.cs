/*
 * Maps a navigation tree node to a TaskItem by testing it against node interfaces in a fixed order
 * and returning null when none matches.
 */
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using System;


namespace Welvidex.Opentree.Desktop
{
    internal static class NodeExtensions
    {
        /// <summary>
        /// The first matching type test wins, so a node implementing several of these interfaces is
        /// mapped by the earliest check; a null node throws ArgumentNullException instead of
        /// returning null.
        /// </summary>
        public static TaskItem GetTaskItem(this ITreeNodeViewModel treeNode)
        {
            if (treeNode == null)
            {
                throw new ArgumentNullException(nameof(treeNode));
            }

            if (treeNode is IFavouritesRootNode)
            {
                // The favourites root gets -1 for both identifiers and the Folder type, so every
                // favourites-root item compares equal under TaskItem equality.
                return new TaskItem(
                    -1,
                    -1,
                    treeNode.Name,
                    Application.ObjectType.Folder);
            }

            if (treeNode is IFavouriteNode favouriteNode)
            {
                return new TaskItem(
                    favouriteNode.InstanceId,
                    favouriteNode.Id,
                    treeNode.Name,
                    Application.ObjectType.Document);
            }

            if (treeNode is IInstanceNode instanceNode)
            {
                // An instance node uses its own Id as both instance and child id, e.g. Id 42 gives
                // TaskItem(42, 42, name, Instance).
                return new TaskItem(
                   instanceNode.Id,
                   instanceNode.Id,
                   treeNode.Name,
                   Application.ObjectType.Instance);
            }

            // Folders map to the Folder object type, using the folder's instance and its own
            // node identifier.
            if (treeNode is IFolderNode folder)
            {
                return new TaskItem(
                       folder.InstanceId,
                       treeNode.Id,
                       treeNode.Name,
                       Application.ObjectType.Folder);                      
            }

            if (treeNode is ISetNode setNode)
            {
                return new TaskItem(
                    setNode.InstanceId,
                    treeNode.Id,
                    treeNode.Name,
                    Application.ObjectType.Set);
            }

            return null;
        }
    }
}
