/*
 * Copies an event's keywords, in order, into an observable collection for binding. A null keywords
 * list makes the copy loop throw NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    class HistoryKeywordsViewModel : AbstractViewModel
    {
        public ObservableCollection<HistoryKeyword> Keywords { get; } = new ObservableCollection<HistoryKeyword>();

        public HistoryKeywordsViewModel(IList<HistoryKeyword> keywords) 
        {
            if (Keywords == null)
            {
                throw new ArgumentNullException(nameof(Keywords));
            }

            foreach (HistoryKeyword k in keywords)
            {
                this.Keywords.Add(k);
            }
        }
    }
}
