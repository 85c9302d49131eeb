/*
 * Tracks background operations for the UI as a single shared instance. Operations holds every
 * operation, newest first. StateChanged sorts operations into processing, completed, failed and
 * cancelled lists, and anything in Operations but in none of these lists counts as queued. A
 * five-second timer starts queued operations, and Clear drops finished ones. After each add,
 * remove or state change, the summary view model's counts and average progress are recomputed and
 * WPF is told to re-query command states. Public mutators switch to the dispatcher thread before
 * touching the collections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType(InstanceScope.SingleInstance)]
    internal class BackgroundOperationManagerViewModel : AbstractViewModel, IBackgroundOperationManagerViewModel, IViewModel, System.ComponentModel.INotifyPropertyChanged, System.IDisposable
    {
        private readonly IBackgroundOperationManagerViewModelAggregateService _ioc;

        private readonly IBackgroundOperationManagerProgressSummaryViewModel _progressSummaryViewModel;

        /// <summary>
        /// These four lists, with Operations, define every state. An operation counts as queued
        /// while it appears in Operations but in none of them, and membership changes only through
        /// StateChanged, RemoveOperation and Clear.
        /// </summary>
        private IList<IBackgroundOperationViewModel> _processingTasks = new List<IBackgroundOperationViewModel>();

        private IList<IBackgroundOperationViewModel> _completedTasks = new List<IBackgroundOperationViewModel>();

        private IList<IBackgroundOperationViewModel> _failedTasks = new List<IBackgroundOperationViewModel>();

        private IList<IBackgroundOperationViewModel> _cancelledTasks = new List<IBackgroundOperationViewModel>();

        /// <summary>
        /// Last progress value reported per operation. It is read only for operations in the
        /// processing list, and a processing operation with no entry counts as 0.
        /// </summary>
        private IDictionary<IBackgroundOperationViewModel, int> _reportedProgress = new Dictionary<IBackgroundOperationViewModel, int>();

        private DispatcherTimer _dispatcherTimer;

        private bool _isOpen;

        private IBackgroundOperationViewModel _selectedItem;

        private IViewModel _summaryViewModel;

        public ObservableCollection<IBackgroundOperationViewModel> Operations { get; } = new ObservableCollection<IBackgroundOperationViewModel>();

        public IBackgroundOperationViewModel? SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }

        public IViewModel? Summary
        {
            get => _summaryViewModel;
            set
            {
                _summaryViewModel = value;
                OnPropertyChanged("Summary");
            }
        }

        public bool IsOpen
        {
            get => _isOpen;
            set
            {
                _isOpen = value;
                OnPropertyChanged("IsOpen");
            }
        }

        public ICommand Clear { get; }

        public BackgroundOperationManagerViewModel(IBackgroundOperationManagerViewModelAggregateService ioc)
        {
            if (ioc == null)
            {
                throw new ArgumentNullException(nameof(ioc));
            }

            _ioc = ioc;
            _progressSummaryViewModel = _ioc.CreateBackgroundOperationProgressSummaryViewModel(new BackgroundOperationProgressSummaryViewModelInput());
            Summary = _progressSummaryViewModel;
            // The timer is created here, so Tick runs on this constructor's dispatcher thread.
            // Every five seconds it calls Start on each queued operation. An operation stays
            // queued until StateChanged reports it started, so a later tick can call Start on it
            // again before then.
            var dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += delegate
            {
                foreach (var item in Operations.Except(_processingTasks.Union(_completedTasks).Union(_failedTasks).Union(_cancelledTasks).ToList()))
                {
                    item.Start();
                }
            };
            dispatcherTimer.Interval = new System.TimeSpan(0, 0, 5);
            _dispatcherTimer = dispatcherTimer;
            dispatcherTimer.Start();
            // Clear removes completed, failed and cancelled operations from both Operations and
            // their lists. ToList snapshots are iterated because the lists are modified inside the
            // loops. Queued and processing counts stay the same, so only the completed and error
            // counts are refreshed. The command is enabled while any of the three lists is
            // non-empty.
            Clear = new RelayCommand(delegate
            {
                foreach (var completedTask in _completedTasks.ToList())
                {
                    Operations.Remove(completedTask);
                    _completedTasks.Remove(completedTask);
                }
                foreach (var failedTask in _failedTasks.ToList())
                {
                    Operations.Remove(failedTask);
                    _failedTasks.Remove(failedTask);
                }
                foreach (var cancelledTask in _cancelledTasks.ToList())
                {
                    Operations.Remove(cancelledTask);
                    _cancelledTasks.Remove(cancelledTask);
                }
                _progressSummaryViewModel.CompletedCount = _completedTasks.Count;
                _progressSummaryViewModel.ErrorCount = _failedTasks.Count;
            }, (object o) => _completedTasks.Count > 0 || _failedTasks.Count > 0 || _cancelledTasks.Count > 0);
        }

        /// <summary>
        /// New operations go to index 0 so the newest shows first. For example, with 5 operations
        /// of which 1 is processing and 2 are completed, QueuedCount becomes 2. The new operation
        /// is picked up by the next timer tick. InvalidateRequerySuggested makes WPF re-evaluate
        /// Clear's CanExecute.
        /// </summary>
        public void AddOperation(IBackgroundOperationViewModel operation)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }
            // When called off the dispatcher thread, the method re-enters itself through the
            // dispatcher provider and returns, so the bound ObservableCollection and the lists are
            // changed only on that thread.
            if (_dispatcherProvider.InvokeRequired)
            {
                _dispatcherProvider.Invoke(delegate
                {
                    AddOperation(operation);
                });
                return;
            }
            Operations.Insert(0, operation);
            IBackgroundOperationManagerProgressSummaryViewModel progressSummaryViewModel = _progressSummaryViewModel;
            int queuedCount = Operations.Except(_processingTasks.Union(_completedTasks).Union(_failedTasks).Union(_cancelledTasks).ToList()).Count();
            progressSummaryViewModel.QueuedCount = queuedCount;
            _progressSummaryViewModel.ProcessingCount = _processingTasks.Count;
            _progressSummaryViewModel.CompletedCount = _completedTasks.Count;
            _progressSummaryViewModel.ErrorCount = _failedTasks.Count;
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// The operation is removed from Operations and from every state list; removing an item
        /// that is absent from a list has no effect. The counts are then recomputed as in
        /// AddOperation.
        /// </summary>
        public void RemoveOperation(IBackgroundOperationViewModel operation)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }
            if (_dispatcherProvider.InvokeRequired)
            {
                _dispatcherProvider.Invoke(delegate
                {
                    RemoveOperation(operation);
                });
                return;
            }
            Operations.Remove(operation);
            _processingTasks.Remove(operation);
            _completedTasks.Remove(operation);
            _failedTasks.Remove(operation);
            _cancelledTasks.Remove(operation);
            IBackgroundOperationManagerProgressSummaryViewModel progressSummaryViewModel = _progressSummaryViewModel;
            int queuedCount = Operations.Except(_processingTasks.Union(_completedTasks).Union(_failedTasks).Union(_cancelledTasks).ToList()).Count();
            progressSummaryViewModel.QueuedCount = queuedCount;
            _progressSummaryViewModel.ProcessingCount = _processingTasks.Count;
            _progressSummaryViewModel.CompletedCount = _completedTasks.Count;
            _progressSummaryViewModel.ErrorCount = _failedTasks.Count;
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// The state's runtime type picks the transition. Cancelled, failed and completed move the
        /// operation from processing to the matching list, started adds it to processing, progress
        /// records its value, and any other state changes no list. The summary is recomputed in
        /// every case. The average uses integer division, so reports of 50 and 25 give 75 / 2 = 37.
        /// </summary>
        public void StateChanged(IBackgroundOperationViewModel operation, BackgroundOperationState state)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }
            if (_dispatcherProvider.InvokeRequired)
            {
                _dispatcherProvider.Invoke(delegate
                {
                    StateChanged(operation, state);
                });
                return;
            }
            // The if/else chain is checked in order, and only the first matching type takes
            // effect.
            BackgroundOperationState backgroundOperationState = state;
            BackgroundOperationCancelledState backgroundOperationCancelledState = backgroundOperationState as BackgroundOperationCancelledState;
            if (backgroundOperationCancelledState != null)
            {
                _processingTasks.Remove(operation);
                _cancelledTasks.Add(operation);
            }
            else if ((backgroundOperationState as BackgroundOperationFailedState) != null)
            {
                _processingTasks.Remove(operation);
                _failedTasks.Add(operation);
            }
            else if ((backgroundOperationState as BackgroundOperationCompletedState) != null)
            {
                _processingTasks.Remove(operation);
                _completedTasks.Add(operation);
            }
            else if ((backgroundOperationState as BackgroundOperationStartedState) != null)
            {
                _processingTasks.Add(operation);
            }
            else if ((backgroundOperationState as BackgroundOperationProgressState) != null)
            {
                // Each operation's last reported progress is kept for the summary below.
                _reportedProgress[operation] = ((BackgroundOperationProgressState)backgroundOperationState).Progress;
            }
            // On every state change, the progress reported by the processing operations is summed
            // and divided by their count, with a minimum of 1 so the divisor is never zero; it is 0
            // when nothing is processing. For example, 80 and 40 from 2 processing operations give
            // 60.
            _progressSummaryViewModel.Progress = Convert.ToInt32(_processingTasks.Sum(t => _reportedProgress.TryGetValue(t, out var progress) ? progress : 0) / Math.Max(_processingTasks.Count, 1));
            IBackgroundOperationManagerProgressSummaryViewModel progressSummaryViewModel = _progressSummaryViewModel;
            int queuedCount = Operations.Except(_processingTasks.Union(_completedTasks).Union(_failedTasks).Union(_cancelledTasks).ToList()).Count();
            progressSummaryViewModel.QueuedCount = queuedCount;
            _progressSummaryViewModel.ProcessingCount = _processingTasks.Count;
            _progressSummaryViewModel.CompletedCount = _completedTasks.Count;
            _progressSummaryViewModel.ErrorCount = _failedTasks.Count;
            CommandManager.InvalidateRequerySuggested();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stopping the timer ends the periodic Start calls. Nulling it together with the
        /// null-conditional Stop makes a second Dispose do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _dispatcherTimer?.Stop();
                _dispatcherTimer = null;
            }
        }
    }
}
