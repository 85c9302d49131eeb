namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
  using Welvidex.Opentree.Application;
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Interface IRowItemViewModel.
  /// </summary>
  public interface IRowItemViewModel
  {
    /// <summary>
    /// Gets the ID number for the item.
    /// </summary>
    long Id { get; }

    /// <summary>
    /// Gets the large icon for the file type.
    /// </summary>
    AssetCache.Icon LargeIcon { get; }

    /// <summary>
    /// Gets the small icon for the file type.
    /// </summary>
    AssetCache.Icon SmallIcon { get; }

    /// <summary>
    /// Gets the file Template name.
    /// </summary>
    string Template { get; }

    /// <summary>
    /// Gets the Name.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Keyed by an integer column identifier; a column with no entry here has no prefix value for
    /// this row.
    /// </summary>
    IReadOnlyDictionary<int, SimpleTextCellValue> PrefixProperties { get; }

    /// <summary>
    /// Values are nullable, so a key can be present with no date; treat null as an empty cell, not
    /// as a missing column.
    /// </summary>
    IReadOnlyDictionary<int, DateTime?> DateProperties { get; }

    /// <summary>
    /// Each key maps to an array, so one cell can hold several references; the array may be empty.
    /// </summary>
    IReadOnlyDictionary<int, BindableReferenceCellValue[]> ReferenceProperties { get; }
  }
}
