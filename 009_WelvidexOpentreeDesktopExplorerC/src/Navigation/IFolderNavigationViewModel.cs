/*
 * Folder tree navigation contract and its dependencies. The view model exposes the root Children,
 * the selected node and a context menu with its open command, and inherits back and forward
 * history. It has Initialise and SetMode, which switches between FolderNavigation and
 * SearchCriteriaMode. The bundle supplies factories for each node type (favourite, favourites
 * root, folder, instance, set, root and placeholder) and owned units of work for expanding,
 * navigating, opening favourites and loading favourites.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    /// <summary>
    /// Implements IDisposable, so an owner of this view model must dispose it.
    /// </summary>
    public interface IFolderNavigationViewModel : IFolderNavigationHistoryViewModel, IDisposable
    {
        ITreeNodeViewModel SelectedItem { get; set; }
        
        IContextMenu ContextMenu { get; }

        ObservableCollection<ITreeNodeViewModel> Children { get; }

        ICommand ContextMenuOpenCommand { get; }

        void Initialise();

        void SetMode(FolderNavigationMode mode);
    }
    

    /// <summary>
    /// Every unit-of-work factory here returns Owned, so each expand or navigate call gets an
    /// instance whose release the caller controls.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IFolderNavigationViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        IViewNotFoundExceptionHandler ViewNotFoundExceptionHandler { get; set; }

        Func<FavouriteNodeInput, IFavouriteNode> CreateFavouriteNode { get; set; }

        Func<IFavouritesRootNode> CreateFavouritesRootNode { get; set; }

        Func<NavigateToFavouriteUowInput, Owned<INavigateToFavouriteUow>> NavigateToFavouriteUow { get; set; }

        Func<FolderNodeInput, IFolderNode> CreateFolderNode { get; set; }

        Func<InstanceNodeInput, IInstanceNode> CreateInstanceNode { get; set; }

        Func<SetNodeInput, ISetNode> CreateSetNode { get; set; }

        Func<RootNodeInput, IRootNode> CreateRootNode { get; set; }

        /// <summary>
        /// Placeholder nodes have their own factory alongside the real node types.
        /// </summary>
        Func<PlaceholderNodeInput, IPlaceholderNode> CreatePlaceholderNode { get; set; }

        Func<ExpandTreeNodeUowInput, Owned<IExpandTreeNodeUow>> ExpandTreeNodeUow { get; set; }

        Func<NavigateTreeNodeUowInput, Owned<INavigateTreeNodeUow>> NavigateTreeNodeUow { get; set; }

        Func<GetFavouritesUowInput, Owned<IGetFavouritesUow>> GetFavouritesUow { get; set; }
    }
}
