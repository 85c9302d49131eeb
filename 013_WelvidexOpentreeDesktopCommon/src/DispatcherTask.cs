using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Every call creates a new STA dispatcher thread, and its loop is shut down once the
    /// work is done.
    /// </summary>
    public static class DispatcherTask
    {
        /// <summary>
        /// Executes a function on its own, new, <see cref="Dispatcher"/>.
        /// <para>Use this instead of <see cref="Task.Run"/></para>
        /// </summary>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the displatcher task.</returns>
        public static Task Run(Action func, DispatcherPriority dispatcherPriority = DispatcherPriority.Normal)
        {
            return Run((_, __) => func(), dispatcherPriority);
        }

        /// <summary>
        /// Executes a function on its own, new, <see cref="Dispatcher"/>.
        /// <para>Use this instead of <see cref="Task.Run"/></para>
        /// </summary>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the displatcher task.</returns>
        public static Task Run(Action<Dispatcher> func, DispatcherPriority dispatcherPriority = DispatcherPriority.Normal)
        {
            return Run((d, _) => func(d), dispatcherPriority);
        }

        /// <summary>
        /// Executes a function on its own, new, <see cref="Dispatcher"/>.
        /// <para>Use this instead of <see cref="Task.Run"/></para>
        /// </summary>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the displatcher task.</returns>
        public static Task Run(Action<CancellationToken> func, DispatcherPriority dispatcherPriority = DispatcherPriority.Normal, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Run((_, ct) => func(ct), dispatcherPriority, cancellationToken);
        }

        /// <summary>
        /// Executes a function on its own, new, <see cref="Dispatcher"/>.
        /// <para>Use this instead of <see cref="Task.Run"/></para>
        /// </summary>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the displatcher task.</returns>
        public static Task Run(Action<Dispatcher, CancellationToken> func, DispatcherPriority dispatcherPriority = DispatcherPriority.Normal, CancellationToken cancellationToken = default(CancellationToken))
        {
            var dispatcher = DispatcherUtil.CreateDispatcher();
            // If the token is already cancelled, the operation is aborted and the returned task is
            // cancelled, but the dispatcher thread is still created.
            var task = dispatcher.InvokeAsync(() => func(dispatcher, cancellationToken), dispatcherPriority, cancellationToken).Task;
            task.ContinueWith(_ => dispatcher.BeginInvokeShutdown(DispatcherPriority.Background), TaskScheduler.Default);
            return task;
        }
    }
}
