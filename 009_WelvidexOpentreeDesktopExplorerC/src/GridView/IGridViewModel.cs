namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
  using Welvidex.Opentree.Desktop.Common;
  using System.Collections;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Windows.Input;
  using ContextMenu = Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu;

  /// <summary>
  /// Defines the <see cref="IGridViewModel" />.
  /// </summary>
  public interface IGridViewModel : IViewModel, INotifyPropertyChanged
  {
    /// <summary>
    /// Gets or sets the ItemsSource.
    /// </summary>
    ILoadData ItemsSource { get; set; }

    /// <summary>
    /// Gets the SelectedItems.
    /// </summary>
    IList<IRowItemViewModel> SelectedItems { get; }

    /// <summary>
    /// Gets the Columns.
    /// </summary>
    ObservableCollection<IColumnViewModel> Columns { get; }

    /// <summary>
    /// Gets or sets the SortColumn.
    /// </summary>
    IGridColumnViewModel SortColumn { get; set; }

    /// <summary>
    /// Gets the ContextMenu.
    /// </summary>
    ContextMenu.IContextMenu ContextMenu { get; }

    /// <summary>
    /// Gets the MouseDoubleClickCommand.
    /// </summary>
    ICommand MouseDoubleClickCommand { get; }

    /// <summary>
    /// Gets the SelectionChangedCommand.
    /// </summary>
    ICommand SelectionChangedCommand { get; }

    /// <summary>
    /// Gets the ContextMenuOpenCommand.
    /// </summary>
    ICommand ContextMenuOpenCommand { get; }

    /// <summary>
    /// Gets the HeaderMovedCommand.
    /// </summary>
    ICommand HeaderMovedCommand { get; }

    /// <summary>
    /// Gets or sets the RowCount.
    /// </summary>
    int RowCount { get; set; }
  }
}
