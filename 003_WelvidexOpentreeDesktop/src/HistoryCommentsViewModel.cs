/*
 * Copies an event's comments, in their given order, into an observable collection for binding.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Welvidex.Opentree.Desktop
{
    class HistoryCommentsViewModel : AbstractViewModel
    {
        public ObservableCollection<HistoryComment> Comments { get; } = new ObservableCollection<HistoryComment>();

        public HistoryCommentsViewModel(IList<HistoryComment> comments)
        {
            if (Comments == null)
            {
                throw new ArgumentNullException(nameof(Comments));
            }

            // A null comments list makes this loop throw NullReferenceException.
            foreach (HistoryComment c in comments)
            {
                this.Comments.Add(c);
            }
        }
    }
}
