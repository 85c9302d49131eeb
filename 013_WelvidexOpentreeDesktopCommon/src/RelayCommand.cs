/*
 * Wraps a synchronous or asynchronous delegate as a WPF command. CanExecute is false while an
 * asynchronous run is in flight and otherwise defers to the optional predicate. CanExecuteChanged
 * is routed to CommandManager.RequerySuggested, and ExecuteAsync calls InvalidateRequerySuggested
 * when it finishes, so bound controls re-enable themselves. Execute runs the synchronous delegate
 * when one was given; otherwise it starts ExecuteAsync and hands the task and the error handler to
 * FireAndForgetSafeAsync.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.Common
{
    using ICommand = System.Windows.Input.ICommand;

    public class RelayCommand : IAsyncCommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;
        private readonly Func<object, Task> _executeAsync;
        private readonly Action<Exception> _errorHandler;
        /// <summary>
        /// Set only by ExecuteAsync, so a command built from an Action&lt;object&gt; is never
        /// disabled by its own running.
        /// </summary>
        private bool _isExecuting;

        public event EventHandler CanExecuteChanged
        {
            // Handlers attach to the global CommandManager event, so WPF's periodic requery raises
            // them; this class never raises the event itself.
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        // Execute Async with No Error Handler and No Predicate
        public RelayCommand(Func<object, Task> execute)
        {
            _executeAsync = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        // Execute Async with Error Handler
        public RelayCommand(Func<object, Task> execute, Action<Exception> errorHandler)
        {
            _executeAsync = execute ?? throw new ArgumentNullException(nameof(execute));
            // Passing a null handler throws here; to run without one, use the single-argument
            // async constructor.
            _errorHandler = errorHandler ?? throw new ArgumentNullException(nameof(errorHandler));
        }

        // Execute Async with Predicate
        public RelayCommand(Func<object, Task> execute, Predicate<object> canExecute)
        {
            _executeAsync = execute ?? throw new ArgumentNullException(nameof(execute));
            // A null predicate is accepted and means the command is enabled whenever it is not
            // already executing.
            _canExecute = canExecute;
        }

        // Execute Async with Predicate and Error Handler
        public RelayCommand(Func<object, Task> execute, Predicate<object> canExecute, Action<Exception> errorHandler)
        {
            _executeAsync = execute ?? throw new ArgumentNullException(nameof(execute));
            _errorHandler = errorHandler ?? throw new ArgumentNullException(nameof(errorHandler));
            _canExecute = canExecute;
        }

        // Execute with No Predicate and No Async
        public RelayCommand(Action<object> execute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        // Execute with Predicate and No Async
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        [DebuggerHidden]
        public async Task ExecuteAsync(object parameter)
        {
            try
            {
                // Set before awaiting, so a second click during the run sees CanExecute false.
                _isExecuting = true;
                await _executeAsync!(parameter);
            }
            finally
            {
                _isExecuting = false;
                // Runs after success or exception. It asks WPF to requery, so the control disabled
                // at the start becomes enabled again.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        private bool CanExecuteImpl(object parameter)
        {
            if (_isExecuting)
                return false;

            // For example, with a predicate that is false for a null parameter, CanExecute(null)
            // is false even when idle.
            return _canExecute == null || _canExecute(parameter);
        }

        [DebuggerHidden]
        bool ICommand.CanExecute(object parameter)
        {
            return CanExecuteImpl(parameter);
        }

        [DebuggerHidden]
        void ICommand.Execute(object parameter)
        {
            // The synchronous delegate wins. Only the async constructors leave _execute null, so
            // each instance takes exactly one branch.
            if (_execute != null)
            {
                _execute(parameter);
            }
            else if (_executeAsync != null)
            {
                // Remember, Fire and Forget is NOT SAFE!!!
                ExecuteAsync(parameter).FireAndForgetSafeAsync(_errorHandler);
            }
        }
    }
}
