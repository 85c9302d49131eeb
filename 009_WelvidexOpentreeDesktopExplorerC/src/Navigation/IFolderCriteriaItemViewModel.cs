/*
 * Folder-location criterion. It holds a folder path and a navigation view model, and converts to
 * and from its DTO.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public interface IFolderCriteriaItemViewModel : ICriteriaItemViewModel, ICriteriaItemDtoProvider
    {
        string FolderPath { get; set; }

        /// <summary>
        /// Navigation is read-only here; it is replaced only through SetNavigation.
        /// </summary>
        IFolderNavigationViewModel Navigation { get; }

        bool SearchEnabled { get; }

        void SetNavigation(IFolderNavigationViewModel navigation);

        /// <summary>
        /// runSearch decides whether showing the node's path also starts a search.
        /// </summary>
        void ShowFolderPath(ITreeNodeViewModel node, bool runSearch);
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IFolderCriteriaItemViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }
    }
}
