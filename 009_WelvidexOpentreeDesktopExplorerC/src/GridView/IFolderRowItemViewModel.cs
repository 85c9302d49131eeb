namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
  using Autofac.Extras.Bootstrap;
  using Welvidex.Opentree.Application;
  using Welvidex.Opentree.Desktop.Common;
  using System.ComponentModel;

  /// <summary>
  /// A folder row in the grid. It has an instance ID but, unlike a document row, no check-out state
  /// and no in-place update methods.
  /// </summary>
  public interface IFolderRowItemViewModel : IRowItemViewModel, IViewModel, INotifyPropertyChanged
  {
    /// <summary>
    /// Gets the Instance ID for the item.
    /// </summary>
    long InstanceId { get; }
  }
}
