using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common.Util;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <inheritdoc cref="IViewModel" />
    [IocActivationCommand(CommandType = typeof(SetDispatcherProviderOnActivationCommand))]
    public abstract class AbstractViewModel : IViewModel, INotifyPropertyChanged, IDispatcherProviderConsumer
    {
        /// <summary>
        /// Count of operations still running. IsBusy is true while it is above zero: two starts and
        /// one end leave 1, so the model is still busy.
        /// </summary>
        private int _processCount;
        private bool _isDisabled;
        private string _automationName;

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <inheritdoc />
        public string AutomationId { get; set; }

        /// <inheritdoc />
        public GenericEventHandler<Exception> ErrorEventHandler { get; set; }

        /// <inheritdoc />
        public bool InvokeRequired => _dispatcherProvider.InvokeRequired;

        /// <inheritdoc />
        public ICoreUIDispatcherProvider DispatcherProvider => _dispatcherProvider;

        /// <inheritdoc />
        public string AutomationName
        {
            // When no name has been set, falls back to the full name of the runtime type.
            get => _automationName ?? GetType().ToString();
            set
            {
                _automationName = value;
                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public bool IsBusy => _processCount > 0;

        /// <inheritdoc />
        public bool IsDisabled
        {
            get => _isDisabled;
            set
            {
                _isDisabled = value;
                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public IDisposable OperationStarted()
        {
            // Moved to the UI thread without waiting. Called from a background thread, IsBusy may
            // not yet be true when this returns.
            if (_dispatcherProvider.InvokeRequired)
            {
                _dispatcherProvider.BeginInvoke(() => OperationStarted());
                return new OperationScope(this);
            }

            // Counting, notification and the hook all run on the UI thread and under SyncLock.
            lock (SyncLock)
            {
                _processCount++;
                OnPropertyChanged(nameof(IsBusy));
                OperationStartedImpl();
                // Makes WPF ask every command's CanExecute again, so commands that depend on
                // IsBusy refresh.
                CommandManager.InvalidateRequerySuggested();
            }

            return new OperationScope(this);
        }

        /// <summary>Ends the operation it was started for when disposed, as a using block does.</summary>
        private sealed class OperationScope : IDisposable
        {
            private AbstractViewModel _viewModel;

            public OperationScope(AbstractViewModel viewModel) => _viewModel = viewModel;

            public void Dispose()
            {
                _viewModel?.OperationEnded();
                _viewModel = null;
            }
        }

        /// <inheritdoc />
        public void OperationEnded()
        {
            if (_dispatcherProvider.InvokeRequired)
            {
                _dispatcherProvider.BeginInvoke(OperationEnded);
                return;
            }

            lock (SyncLock)
            {
                // Clamped at zero, so an OperationEnded without a matching start leaves the count
                // at 0 instead of -1.
                _processCount = Math.Max(_processCount - 1, 0);
                OnPropertyChanged(nameof(IsBusy));
                // Override hooks run inside SyncLock on the UI thread and must not block on other
                // threads.
                OperationEndedImpl();
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>   Method will be invoked at starting of operation. </summary>
        protected virtual void OperationStartedImpl() {}

        /// <summary>   Method will be invoked at ending of operation. </summary>
        protected virtual void OperationEndedImpl() {}

        /// <summary>   Raises the PropertyChanged notification event. </summary>
        /// <param name="propertyName"> The name of the property raising the event. </param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        
        /// <summary>
        ///     Safely raises the ErrorEventHandler event if one is assigned.
        /// </summary>
        /// <param name="sender">   Source of the event. </param>
        /// <param name="ex">       The exception. </param>
        protected void RaiseErrorEvent(object sender, Exception ex)
            => ErrorEventHandler?.Invoke(sender, new GenericEventArgs<Exception>(ex));

        /// <summary>   Gets a collection key for this class. </summary>
        /// <remarks>   This function returns and instance of <see cref="GetHashCode" />. </remarks>
        /// <returns>   The collection key. </returns>
        public virtual object GetCollectionKey() => GetHashCode();

        /// <inheritdoc />
        void IDispatcherProviderConsumer.SetDispatcherProvider(ICoreUIDispatcherProvider dispatcherProvider)
        {
            // Replaces the default CoreUIDispatcher when the container activates the model through
            // the attributed activation command.
            _dispatcherProvider = dispatcherProvider ?? throw new ArgumentNullException(nameof(dispatcherProvider));
        }

        /// <summary>   <inheritdoc cref="ICoreUIDispatcherProvider" /> </summary>
        protected ICoreUIDispatcherProvider _dispatcherProvider = new CoreUIDispatcher();

        /// <summary>   A lock for thread synchronization. </summary>
        /// <value> The synchronize lock. </value>
        protected object SyncLock { get; } = new object();
    }
}
