/*
 * Copies an event's references, in order, into an observable collection for binding; a null list
 * is rejected with ArgumentNullException before any copying.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Welvidex.Opentree.Desktop
{
    class HistoryReferencesViewModel: AbstractViewModel
    {
        public ObservableCollection<HistoryReference> References { get; } = new ObservableCollection<HistoryReference>();

        public HistoryReferencesViewModel(IList<HistoryReference> references)
        {
            if (references == null)
            {
                throw new ArgumentNullException(nameof(references));
            }

            foreach (HistoryReference r in references)
            {
                this.References.Add(r);
            }
        }
    }
}
