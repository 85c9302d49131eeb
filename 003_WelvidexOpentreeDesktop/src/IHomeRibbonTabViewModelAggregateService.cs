/*
 * Bundles what a home ribbon tab view model depends on into one injected interface: the
 * application messenger and five factories. Each factory turns its own input type into one of the
 * tab's ribbon group view models.
 */
using System;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Settings;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService]
    internal interface IHomeRibbonTabViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        /// <summary>
        /// Each group view model is built from whatever the caller puts into its input object.
        /// </summary>
        Func<ClipboardRibbonGroupViewModelInput, IClipboardRibbonGroupViewModel> CreateClipboardViewModel { get; set; }
        Func<OrganiseRibbonGroupViewModelInput, IOrganiseRibbonGroupViewModel> CreateOrganiseGroupViewModel { get; set; }
        Func<FavouriteRibbonGroupViewModelInput, IFavouriteRibbonGroupViewModel> CreateFavouriteGroupViewModel { get; set; }
        Func<SearchRibbonGroupViewModelInput, ISearchRibbonGroupViewModel> CreateSearchViewModel { get; set; }
        Func<DocumentRibbonGroupViewModelInput, IDocumentRibbonGroupViewModel> CreateOpenGroupViewModel { get; set; }
    }
}
