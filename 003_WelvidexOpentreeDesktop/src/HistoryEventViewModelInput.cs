/*
 * Wraps a non-null history event so that the factory can hand it to any event view model's
 * constructor.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public class HistoryEventViewModelInput
    {
        public IHistoryEvent HistoryEvent { get; }
        public HistoryEventViewModelInput(IHistoryEvent historyEvent)
        {
            this.HistoryEvent = historyEvent ?? throw new System.ArgumentNullException(nameof(historyEvent));
        }
    }
}
