/*
 * Container-supplied dependencies for a search-properties view model: the application messenger
 * and two factories, each turning an input record into an Owned run or rename saved-search object.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocAggregateService]
    internal interface ISearchPropertiesViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<RunSavedSearchUowInput, Owned<IRunSavedSearchUow>> RunSavedSearchUow { get; set; }

        Func<RenameSavedSearchUowInput, Owned<IRenameSavedSearchUow>> SetRenameFolderUow { get; set; }

    }
}
