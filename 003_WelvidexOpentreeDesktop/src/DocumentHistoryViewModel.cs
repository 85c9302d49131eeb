/*
 * Holds a document's version history for display. Each version from the input becomes a version
 * view model built through the aggregate service, and one history event at a time can be marked as
 * selected. When SelectedEvent changes to a non-null event, a handler on this model's own
 * PropertyChanged walks every version, date group and event. It expands only the selected event
 * and collapses all the others.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Takes its values without checks; a null VersionHistory makes the view model's constructor
    /// throw when it projects the versions.
    /// </summary>
    internal class DocumentHistoryViewModelInput
    {
        public long DocumentId { get; }

        public string DocumentName { get; }

        public IList<DocumentVersionHistory> VersionHistory { get; }

        public DocumentHistoryViewModelInput(long documentId, string documentName, IList<DocumentVersionHistory> versionHistory)
        {
            this.DocumentId = documentId;
            this.DocumentName = documentName;
            this.VersionHistory = versionHistory;
        }
    }

    [IocType]
    class DocumentHistoryViewModel : AbstractViewModel, IDocumentHistoryViewModel
    {
        private readonly IDocumentHistoryViewModelAggregateService _ioc;

        private readonly DocumentHistoryViewModelInput _input;
        private IHistoryEventViewModel _selectedEvent;

        private readonly System.ComponentModel.PropertyChangedEventHandler _selectedEventChanged;

        public long DocumentId { get; set; }

        public string DocumentName { get; set; }

        public IList<IDocumentVersionHistoryViewModel> Versions { get; private set; }

        public IHistoryEventViewModel SelectedEvent
        {
            get => this._selectedEvent;
            set
            {
                // Assigning the same instance raises no notification, so the expand pass below
                // does not run again.
                if (ReferenceEquals(this._selectedEvent, value))
                {
                    return;
                }

                this._selectedEvent = value;
                OnPropertyChanged(nameof(SelectedEvent));
            }
        }

        public DocumentHistoryViewModel(IDocumentHistoryViewModelAggregateService ioc, DocumentHistoryViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
            DocumentId = input.DocumentId;
            DocumentName = input.DocumentName;
            // ToList builds every version view model once, in input order, rather than on each
            // enumeration.
            Versions = input.VersionHistory.Select(version => this._ioc.CreateDocumentVersionHistoryViewModel(new DocumentVersionHistoryViewModelInput(version))).ToList();

            this._selectedEventChanged = (o, s) =>
            {
                if (s.PropertyName == nameof(SelectedEvent) && SelectedEvent != null)
                {
                    // Flattens versions into date groups and then into events. For example, two
                    // versions with one and two date groups of two events each visit six events.
                    foreach (var h in Versions.SelectMany(v => v.HistoryEvents.SelectMany(h => h.HistoryEvents.ToList())))
                    {
                        // Compares references, so after a selection at most one event is expanded,
                        // and none is expanded if the selected event is not in these versions.
                        h.IsExpanded = h == SelectedEvent;
                    }
                }
            };
            // The handler is kept in a field and attached to this object's own event, so it fires
            // after the SelectedEvent setter raises its notification.
            PropertyChanged += this._selectedEventChanged;
        }
    }
}
