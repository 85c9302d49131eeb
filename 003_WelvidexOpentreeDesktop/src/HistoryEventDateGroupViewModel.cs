/*
 * Represents one day of history events. For each event it asks the aggregate service for a view
 * model keyed by the event's runtime type name, which matches the IocType keys on the event view
 * model classes. An event whose type has no registered view model is logged as a warning and left
 * out, so a group can hold fewer items than its input. The order of the input events is kept.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Serilog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Welvidex.Opentree.Desktop
{
    internal class HistoryEventDateGroupViewModelInput
    {
        public DateTime Date { get; }

        public List<IHistoryEvent> HistoryEvents { get; }

        public HistoryEventDateGroupViewModelInput(DateTime date, List<IHistoryEvent> historyEvents)
        {
            this.Date = date;
            this.HistoryEvents = historyEvents ?? throw new ArgumentNullException("HistoryEvent");
        }
    }

    [IocType]
    class HistoryEventDateGroupViewModel : AbstractViewModel, IHistoryEventDateGroupViewModel
    {
        private readonly IHistoryEventDateGroupViewModelAggregateService _ioc;

        private readonly HistoryEventDateGroupViewModelInput _input;
        private bool _isExpanded;

        public DateTime Date { get; set; }

        public bool IsExpanded 
        {
            get => this._isExpanded;
            set
            {
                this._isExpanded = value;
                OnPropertyChanged(nameof(IsExpanded));
            }
        }

        public ObservableCollection<IHistoryEventViewModel> HistoryEvents { get; } = new ObservableCollection<IHistoryEventViewModel>();

        public HistoryEventDateGroupViewModel(IHistoryEventDateGroupViewModelAggregateService ioc, HistoryEventDateGroupViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc)); ;
            this._input = input ?? throw new ArgumentNullException(nameof(input));
            Date = input.Date;

            foreach (var e in input.HistoryEvents)
            {
                // ResolvedType is null when no registration matches the key. For example, a
                // CheckInHistoryEventDto event resolves to CheckInHistoryEventViewModel.
                var historyEvents = this._ioc.CreateHistoryEventViewModel(new HistoryEventViewModelInput(e), new Autofac.Extras.Bootstrap.IocKey(e.GetType().Name)).ResolvedType;
                if (historyEvents == null)
                {
                    Log.Warning($"{this}: unable to resolve viewmodel for type {e.GetType().Name}");
                }
                else
                {
                    HistoryEvents.Add(historyEvents);
                }
            }
        }
    }
}
