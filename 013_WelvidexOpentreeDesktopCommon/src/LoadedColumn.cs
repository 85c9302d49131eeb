/*
 * Pairs a column definition with the grid column built for it.
 */
namespace Welvidex.Opentree.Desktop.Common
{
    internal class LoadedColumn
    {
        internal IColumnViewModel ColumnDefinition { get; set; }

        internal object DataGridColumn { get; set; }
    }
}
