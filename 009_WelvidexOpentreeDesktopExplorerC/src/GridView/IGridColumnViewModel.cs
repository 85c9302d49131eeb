/*
 * Grid column contract that adds a ColumnDefinition and DisplayName to IColumnViewModel and
 * doubles as a WPF IValueConverter for bindings.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
  using Welvidex.Opentree.Application;
  using Welvidex.Opentree.Desktop.Common;
  using System.ComponentModel;
  using System.Windows.Data;

  public interface IGridColumnViewModel : IColumnViewModel, IViewModel, INotifyPropertyChanged, IValueConverter
  {
    ColumnDefinition ColumnDefinition { get; }

    string DisplayName { get; }
  }
}
