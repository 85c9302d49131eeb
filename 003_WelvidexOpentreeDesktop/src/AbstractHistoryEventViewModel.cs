/*
 * Base class for every history-event view model in the tree. It rejects a null input or a null
 * event and exposes the wrapped event, which subclasses cast to their own DTO type.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;

namespace Welvidex.Opentree.Desktop
{
    public abstract class AbstractHistoryEventViewModel : AbstractTreeNodeViewModel, IHistoryEventViewModel
    {
        public IHistoryEvent Event { get; }

        public AbstractHistoryEventViewModel(HistoryEventViewModelInput input)
        {
            if (input == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            this.Event = input.HistoryEvent ?? throw new ArgumentNullException(nameof(input.HistoryEvent));
        }
    }
}
