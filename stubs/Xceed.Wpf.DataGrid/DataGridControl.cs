// Stand-in for Xceed.Wpf.DataGrid (DataGridControl, DataRow), which no registry serves here: only
// the members that the parts call, on WPF's own ListView with a GridView of the grid's columns.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.DataGrid
{
    public delegate void DataGridSelectionChangedEventHandler(object sender, DataGridSelectionChangedEventArgs e);

    public class DataGridSelectionChangedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A grid of rows, one cell per column, with several rows selectable at once.
    /// </summary>
    public class DataGridControl : ListView
    {
        public DataGridControl()
        {
            var gridView = new GridView();
            View = gridView;
            Columns = new ColumnCollection(gridView.Columns);
            SelectionMode = SelectionMode.Extended;
        }

        public ColumnCollection Columns { get; }

        public new event DataGridSelectionChangedEventHandler SelectionChanged;

        public void BringItemIntoView(object item) => ScrollIntoView(item);

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectionChanged?.Invoke(this, new DataGridSelectionChangedEventArgs());
        }

        protected override DependencyObject GetContainerForItemOverride() => new DataRow();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is DataRow;
    }

    /// <summary>
    /// The container of one row of the grid.
    /// </summary>
    public class DataRow : ListViewItem
    {
    }
}
