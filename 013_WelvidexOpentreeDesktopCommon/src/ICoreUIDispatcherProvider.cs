using System;
using System.Threading;
using System.Windows.Threading;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Runs work on the dispatcher of the UI thread.
    /// </summary>
    public interface ICoreUIDispatcherProvider
    {
        Dispatcher Dispatcher { get; }

        bool InvokeRequired { get; }

        void Invoke(Delegate action, params object[] args);

        void Invoke(Action action);

        void Invoke(Delegate action, DispatcherPriority priority, params object[] args);

        void Invoke(Action action, DispatcherPriority priority);

        TResult Invoke<TResult>(Func<TResult> action);

        DispatcherOperation InvokeAsync(Action action, DispatcherPriority priority, CancellationToken cancellationToken);

        DispatcherOperation<TResult> InvokeAsync<TResult>(Func<TResult> action, DispatcherPriority priority, CancellationToken cancellationToken);

        /// <summary>
        /// At normal priority, as WPF's own Dispatcher.InvokeAsync.
        /// </summary>
        DispatcherOperation InvokeAsync(Action action, CancellationToken cancellationToken);

        DispatcherOperation<TResult> InvokeAsync<TResult>(Func<TResult> action, CancellationToken cancellationToken);

        /// <summary>
        /// At normal priority and not cancellable, as WPF's own Dispatcher.InvokeAsync(callback).
        /// </summary>
        DispatcherOperation InvokeAsync(Action action);

        DispatcherOperation<TResult> InvokeAsync<TResult>(Func<TResult> action);

        void BeginInvoke(Delegate action, params object[] args);

        void BeginInvoke(Action action);

        void BeginInvoke(Delegate action, DispatcherPriority priority, params object[] args);

        void BeginInvoke(Action action, DispatcherPriority priority);
    }
}
