/*
 * Presents one document version: its name and its events grouped by calendar day, with each group
 * turned into a date-group view model by the aggregate service. IsExpanded drives IsEmpty, so the
 * view can flag an empty version only while that version is open.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    internal class DocumentVersionHistoryViewModelInput
    {
        public DocumentVersionHistory Version { get; }

        public DocumentVersionHistoryViewModelInput(DocumentVersionHistory version)
        {
            this.Version = version ?? throw new ArgumentNullException(nameof(version));
        }
    }

    [IocType]
    class DocumentVersionHistoryViewModel : AbstractViewModel, IDocumentVersionHistoryViewModel
    {
        private readonly IDocumentVersionHistoryViewModelAggregateService _ioc;

        private readonly DocumentVersionHistoryViewModelInput _input;
        private bool _isExpanded;

        public string VersionName { get; }

        public List<IHistoryEventDateGroupViewModel> HistoryEvents { get; }

        /// <summary>
        /// True only when the version is open and has no groups; a collapsed version gives false
        /// whatever its content.
        /// </summary>
        public bool IsEmpty => (IsExpanded && HistoryEvents?.Count == 0);

        public bool IsExpanded
        {
            get => this._isExpanded;
            set
            {
                this._isExpanded = value;
                OnPropertyChanged(nameof(IsExpanded));
                // IsEmpty is computed from IsExpanded, so its change has to be raised here too or
                // bindings would keep the old value.
                OnPropertyChanged(nameof(IsEmpty));
            }
        }

        public DocumentVersionHistoryViewModel(DocumentVersionHistoryViewModelInput input, IDocumentVersionHistoryViewModelAggregateService ioc)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc)); ;
            this._input = input ?? throw new ArgumentNullException(nameof(input));
            VersionName = input.Version.VersionName;
            // Date.Date drops the time of day, so events at 09:00 and 17:30 on the same day share
            // one group. Groups follow the order in which each day first appears.
            HistoryEvents = input.Version.HistoryEvents.GroupBy(h => h.Date.Date).Select(group => this._ioc.CreateHistoryEventDateGroupViewModel(new HistoryEventDateGroupViewModelInput(group.Key, group.ToList()))).ToList();
        }
    }
}
