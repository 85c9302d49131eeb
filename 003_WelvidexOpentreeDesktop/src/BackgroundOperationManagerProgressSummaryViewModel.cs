/*
 * Holds the counters and overall progress that the background operation manager shows as its
 * summary. The manager view model writes every property after each change to its operations, and
 * each write raises PropertyChanged for the bound view. The input type has no members and is only
 * stored.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public class BackgroundOperationProgressSummaryViewModelInput
    {
    }

    [IocType]
    internal class BackgroundOperationManagerProgressSummaryViewModel : AbstractViewModel, IBackgroundOperationManagerProgressSummaryViewModel
    {
        private readonly BackgroundOperationProgressSummaryViewModelInput _input;

        private int _progress;
        private int _queuedCount;
        private int _processingCount;
        private int _completedCount;
        private int _errorCount;

        /// <summary>
        /// Set by the manager to the truncated average of the last progress reported by the
        /// operations being processed, or 0 when none is processing.
        /// </summary>
        public int Progress
        {
            get => _progress;
            // Setters raise PropertyChanged on every write, even when the value is unchanged.
            set
            {
                _progress = value;
                OnPropertyChanged("Progress");
            }
        }

        /// <summary>
        /// Number of operations that are listed but not yet processing, completed, failed or
        /// cancelled.
        /// </summary>
        public int QueuedCount
        {
            get => _queuedCount;
            set
            {
                _queuedCount = value;
                OnPropertyChanged("QueuedCount");
            }
        }

        public int ProcessingCount
        {
            get => _processingCount;
            set
            {
                _processingCount = value;
                OnPropertyChanged("ProcessingCount");
            }
        }

        public int CompletedCount
        {
            get => _completedCount;
            set
            {
                _completedCount = value;
                OnPropertyChanged("CompletedCount");
            }
        }

        public int ErrorCount
        {
            get => _errorCount;
            set
            {
                _errorCount = value;
                OnPropertyChanged("ErrorCount");
            }
        }

        public BackgroundOperationManagerProgressSummaryViewModel(BackgroundOperationProgressSummaryViewModelInput input)
        {
            _input = input ?? throw new System.ArgumentNullException(nameof (input));
        }
    }
}
