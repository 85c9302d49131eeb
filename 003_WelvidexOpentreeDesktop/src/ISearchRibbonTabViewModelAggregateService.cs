/*
 * Dependencies of the search ribbon tab: the messenger and one factory for each of its four ribbon
 * groups, namely location, criteria, save and close.
 */
using System;
using Autofac;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The attribute gives no instance scope, unlike most aggregates here. The factory named
    /// CreateSearchFolderViewModel builds the save ribbon group.
    /// </summary>
    [IocAggregateService]
    internal interface ISearchRibbonTabViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<SearchLocationRibbonGroupViewModelInput, ISearchLocationRibbonGroupViewModel> CreateSearchLocationViewModel { get; set; }

        Func<SearchCriteriaRibbonGroupViewModelInput, ISearchCriteriaRibbonGroupViewModel> CreateSearchCriteriaViewModel { get; set; }

        Func<SearchSaveRibbonGroupViewModelInput, ISearchSaveRibbonGroupViewModel> CreateSearchFolderViewModel { get; set; }

        Func<CloseSearchRibbonGroupViewModelInput, ICloseSearchRibbonGroupViewModel> CreateCloseSearchTabViewModel { get; set; }
    }
}
