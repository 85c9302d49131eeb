/*
 * Reads a row's display name from the first Name column cell, returning null when the row has no
 * such cell.
 */
using System.Linq;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    public static class RowItemViewModelExtensions
    {
        public static string GetName(this IRowItemViewModel rowItem)
        {
            return rowItem.ColumnData.Where(i => i.Column is Application.NameColumnDefinition)
                                     .Select(i => i.Value)
                                     .FirstOrDefault();

        }
    }
}
