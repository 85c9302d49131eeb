/*
 * Declares a view model that groups history events under one date and can be expanded in the view.
 * Its aggregate gives a keyed factory that returns a resolver for each event's view model.
 */
using Autofac.Extras.Bootstrap;
using System;
using System.Collections.ObjectModel;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService()]
    interface IHistoryEventDateGroupViewModelAggregateService
    {
        /// <summary>
        /// Create a history event.
        /// </summary>
        Func<HistoryEventViewModelInput, IocKey, IIocKeyedTypeResolver<IHistoryEventViewModel>> CreateHistoryEventViewModel { get; set; }
    }

    public interface IHistoryEventDateGroupViewModel
    {
        DateTime Date { get; set; }

        ObservableCollection<IHistoryEventViewModel> HistoryEvents { get; }

        bool IsExpanded { get; set; }
    }
}
