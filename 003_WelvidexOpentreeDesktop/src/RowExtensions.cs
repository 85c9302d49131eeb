/*
 * Maps explorer grid rows to TaskItem values, one per row, by checking which row interface each
 * row implements.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using System.Collections.Generic;
using System.Linq;

namespace Welvidex.Opentree.Desktop
{
    public static class RowExtensions
    {
        /// <summary>
        /// Map data rows to a task item.
        /// </summary>
        /// <param name="dataRow">The data row.</param>
        public static TaskItem GetTaskItem(this IRowItemViewModel dataRow)
        {
            if (dataRow == null)
                throw new System.ArgumentNullException(nameof(dataRow));

            // The interfaces are checked in this order, so a row that matches several of them
            // takes the first match. Folder, document and set rows pass their InstanceId and Id,
            // while instance rows pass their own Id for both. A row of any other type yields null.
            if (dataRow is IFolderRowItemViewModel folder)
                return new TaskItem(folder.InstanceId, folder.Id, folder.GetName(), ObjectType.Folder);

            else if (dataRow is IDocumentRowItemViewModel document)
                return new TaskItem(document.InstanceId, document.Id, document.GetName(), ObjectType.Document);

            else if (dataRow is ISetRowItemViewModel set)
                return new TaskItem(set.InstanceId, set.Id, set.GetName(), ObjectType.Set);

            else if (dataRow is IInstanceRowItemViewModel instance)
                return new TaskItem(instance.Id, instance.Id, instance.GetName(), ObjectType.Instance);

            else
                return null;
        }

        /// <summary>
        /// Map data rows to task items.
        /// </summary>
        /// <param name="rowItems">The data rows.</param>
        public static IList<TaskItem> GetTaskItems(this IEnumerable<IDocumentRowItemViewModel> rowItems)
        {
            if (rowItems == null)
                throw new System.ArgumentNullException(nameof(rowItems));

            // Builds the list eagerly through GetTaskItem, so a row type it does not recognise
            // leaves a null entry rather than being dropped.
            return rowItems.Select(i => i.GetTaskItem()).ToList();
        }

        /// <summary>
        /// Map data rows to task items.
        /// </summary>
        /// <param name="rowItems">The data rows.</param>
        public static IList<TaskItem> GetTaskItems(this IEnumerable<IRowItemViewModel> rowItems)
        {
            if (rowItems == null)
                throw new System.ArgumentNullException(nameof(rowItems));

            // Applies the same mapping to mixed row types. The result keeps the input order and
            // count.
            return rowItems.Select(i => i.GetTaskItem()).ToList();
        }
    }
}
