/*
 * Observable contract for a progress summary: an overall progress value plus settable counts of
 * queued, processing, completed and errored operations.
 */
using System.ComponentModel;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface IBackgroundOperationManagerProgressSummaryViewModel : IViewModel, INotifyPropertyChanged
    {
        int Progress { get; set; }

        int QueuedCount { get; set; }

        int ProcessingCount { get; set; }

        int CompletedCount { get; set; }

        int ErrorCount { get; set; }
    }
}
