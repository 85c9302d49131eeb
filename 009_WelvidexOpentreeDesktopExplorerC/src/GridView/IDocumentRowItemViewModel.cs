namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
  using System.Collections.Generic;
  using System.ComponentModel;
  using Welvidex.Opentree.Application;
  using Welvidex.Opentree.Desktop.Common;

  /// <summary>
  /// A document row in the grid. Unlike a folder row, it carries its folder and check-out state,
  /// and both can be updated in place from incoming row subitems instead of rebuilding the row.
  /// </summary>
  public interface IDocumentRowItemViewModel : IRowItemViewModel, IViewModel, INotifyPropertyChanged
  {
    /// <summary>
    /// Gets the Instance ID for the item.
    /// </summary>
    long InstanceId { get; }

    /// <summary>
    /// Gets the FolderId for the item.
    /// </summary>
    long FolderId { get; }

    /// <summary>
    /// Gets the Checkedout Status for the item.
    /// </summary>
    CheckedOutState CheckedStatus { get; }

    /// <summary>
    /// Updates the CheckedStatus of the RowItemViewModel.
    /// </summary>
    /// <param name="updatedColumns">RowSubitems that the new CheckedStatus can be calculated from.</param>
    void UpdateCheckedStatus(IList<RowSubitemDto> updatedColumns);

    /// <summary>
    /// Updates the GridColumnViewModels ColumnValues for the RowItemViewModel.
    /// </summary>
    /// <param name="updatedColumns">Updated columns that need their values changed.</param>
    void UpdateColumnValues(IList<RowSubitemDto> updatedColumns);
  }
}
