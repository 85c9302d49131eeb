namespace Welvidex.Opentree.Desktop.ExplorerControl
{
  using Autofac.Extras.Bootstrap;
  using Welvidex.Opentree.Application;
  using Welvidex.Opentree.Desktop.Common;
  using Welvidex.Opentree.Desktop.Core;
  using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
  using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
  using Welvidex.Opentree.Desktop.ExplorerControl.SidePanel;
  using System;
  using System.ComponentModel;
  using System.Threading.Tasks;
  using System.Windows.Input;

  /// <summary>
  /// Defines the <see cref="IExplorerViewModel" />
  /// </summary>
  public interface IExplorerViewModel : IViewModel, INotifyPropertyChanged
  {
    /// <summary>
    /// Gets the NavigationHistory.
    /// </summary>
    INavigationHistoryViewModel NavigationHistory { get; }

    /// <summary>
    /// Gets the Navigation.
    /// </summary>
    INavigationViewModel Navigation { get; }

    /// <summary>
    /// Gets the Grid.
    /// </summary>
    IGridViewModel Grid { get; }

    /// <summary>
    /// Gets the Path.
    /// </summary>
    IPathViewModel Path { get; }

    /// <summary>
    /// Gets information about which grid item is selected.
    /// </summary>
    int SelectedGridItemIndex { get; }

    /// <summary>
    /// Gets the SidePanel.
    /// </summary>
    ISidePanelViewModel SidePanel { get; }

    /// <summary>
    /// Gets the PanelSizeChanged Command.
    /// </summary>
    ICommand PanelSizeChangedCommand { get; }

    /// <summary>
    /// Create the view.
    /// </summary>
    /// <param name="viewInformation">
    /// Details of current view.
    /// </param>
    /// <returns>A <see cref="Task"/> containing the await-able activity.</returns>
    Task CreateView(CreateViewResponse viewInformation);
  }

  /// <summary>
  /// Defines the <see cref="IExplorerViewModelAggregateService" />
  /// </summary>
  [IocAggregateService]
  internal interface IExplorerViewModelAggregateService
  {
    /// <summary>
    /// Gets or sets the factory for the navigation view model.
    /// </summary>
    Func<NavigationViewModelInput, INavigationViewModel> CreateNavigationViewModel { get; set; }

    /// <summary>
    /// Gets or sets the factory for the grid view model.
    /// </summary>
    Func<GridViewModelInput, IGridViewModel> CreateGridViewModel { get; set; }

    /// <summary>
    /// Gets or sets the factory for the path view model.
    /// </summary>
    Func<PathViewModelInput, IPathViewModel> CreatePathViewModel { get; set; }

    /// <summary>
    /// Gets or sets the factory for the update search criteria unit of work.
    /// </summary>
    Func<UpdateSearchCriteriaUowInput, Owned<IUpdateSearchCriteriaUow>> UpdateSearchCriteriaUow { get; set; }

    /// <summary>
    /// Gets or sets the factory for the panel size changed unit of work.
    /// </summary>
    Func<PanelSizeChangedUowInput, Owned<IPanelSizeChangedUow>> PanelSizeChangedUow { get; set; }

    /// <summary>
    /// Gets or sets the factory for the side panel view model.
    /// </summary>
    Func<SidePanelViewModelInput, ISidePanelViewModel> CreateSidePanelViewModel { get; set; }

    /// <summary>
    /// Gets or sets the ApplicationMessenger.
    /// </summary>
    IApplicationMessenger ApplicationMessenger { get; set; }
  }
}
