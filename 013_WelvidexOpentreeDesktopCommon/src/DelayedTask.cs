using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    ///  Represents an <see cref="Action{CancellationToken}" /> delayed a given <see cref="TimeSpan"/>.
    /// </summary>
    public class DelayedTask : IDisposable
    {
        /// <summary>
        /// The task.
        /// </summary>
        private readonly Task _task;

        /// <summary>
        /// The cancellation token source.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Initializes a new instance of the <see cref="DelayedTask"/> class.
        /// </summary>
        /// <param name="action">The action to execute on triggering the task.</param>
        /// <param name="delay">The delay to start the task after.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="action"/> cannot be null.
        /// or
        /// <paramref name="delay"/> cannot be null.
        /// </exception>
        public DelayedTask(Action<CancellationToken> action, TimeSpan delay)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            // TimeSpan is a value type and can never be null; MinValue is the value treated as a
            // missing delay.
            if (delay == TimeSpan.MinValue)
            {
                throw new ArgumentNullException(nameof(delay));
            }

            _cancellationTokenSource = new CancellationTokenSource();
            var cancellationToken = _cancellationTokenSource.Token;
            // The async lambda is a Func<Task>, so _task tracks the whole run and holds any
            // exception thrown by action.
            _task = Task.Run(async () =>
            {
                // Dispose sets the source to null, so an instance disposed before the pool thread
                // starts never schedules the action.
                if (_cancellationTokenSource != null)
                {
                    await RunTask(action, delay, cancellationToken);
                }
            }, cancellationToken);
        }

        /// <summary>
        /// Runs the task using the passed in <paramref name="cancellationToken">CancellationToken</paramref>.
        /// </summary>
        /// <param name="action">The action to execute on triggering the task.</param>
        /// <param name="delay">The delay to start the task after.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The <see cref="Task"/></returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="action"/> cannot be null.
        /// or
        /// <paramref name="delay"/> cannot be null.
        /// </exception>
        [DebuggerHidden]
        private async Task RunTask(Action<CancellationToken> action, TimeSpan delay, CancellationToken cancellationToken)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            if (delay == TimeSpan.MinValue)
            {
                throw new ArgumentNullException(nameof(delay));
            }

            try
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                // Cancel during the delay throws TaskCanceledException, which is swallowed below,
                // so a cancelled task ends without running the action.
                await Task.Delay(delay, cancellationToken);

                // This is checked again because Cancel can arrive just after the delay ends; the
                // action still gets the token to watch while it runs.
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                action(cancellationToken);
            }
            catch (TaskCanceledException)
            {
                //Ignore
            }
            catch (ObjectDisposedException)
            {
                //Ignore
            }
        }

        #region Public functions

        /// <summary>
        /// Cancels the task.
        /// </summary>
        public void Cancel()
        {
            // After Dispose the source is null, so Cancel does nothing.
            _cancellationTokenSource?.Cancel();
        }

        #endregion

        #region Dispose methods

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources;
        /// <c>false</c> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose managed resources.
                _cancellationTokenSource?.Dispose();
                // Disposing does not cancel; a pending delay keeps its token, and the
                // ObjectDisposedException catch covers a source disposed mid-run.
                _cancellationTokenSource = null;
            }

            // There are no unmanaged resources to release, but
            // if we add them, they need to be released here.
        }

        #endregion
        #region IDisposable methods

        ///<inheritdoc />
        public void Dispose()
        {
            // Cannot use Dispose(false) because unmanaged resource is not owned by us.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
