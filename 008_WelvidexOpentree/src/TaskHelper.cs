/*
 * Wrappers around Task.Delay, Task.Run, Task.WaitAll and Task.WaitAny that test the cancellation
 * token first and turn cancellation exceptions into return values. On a caught cancellation, Delay
 * returns a shared completed task, Run returns null, WaitAll returns normally or false, and
 * WaitAny returns -2. Other exceptions, such as an AggregateException from a faulted task during a
 * wait, still propagate.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree
{
    public static class TaskHelper
    {
        /// <summary>
        /// Completes successfully with result false and is exposed as a plain Task, so callers
        /// awaiting it continue at once and see no cancellation.
        /// </summary>
        private static readonly Task _done = Task.FromResult(false);

        public static Task Done
        {
            get { return _done; }
        }

        public static Task Delay(int millisecondsDelay, CancellationToken cancellationToken)
        {
            Task delayTask = null;
            try
            {
                // Only this line throws for an already-cancelled token, and delayTask is still
                // null at that point, so the caller gets the shared completed task instead.
                // Task.Delay itself returns a cancelled task instead of throwing.
                cancellationToken.ThrowIfCancellationRequested();
                return delayTask = Task.Delay(millisecondsDelay, cancellationToken);
            }
            catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
            {
                return delayTask ?? _done;
            }
        }

        public static Task Delay(TimeSpan delay, CancellationToken cancellationToken)
        {
            Task delayTask = null;
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                return delayTask = Task.Delay(delay, cancellationToken);
            }
            catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
            {
                return delayTask ?? _done;
            }
        }

        /// <summary>
        /// Returns null when the token is already cancelled, and a later cancellation yields a
        /// cancelled task.
        /// </summary>
        public static Task Run(Func<Task> function, CancellationToken cancellationToken)
        {
            Task runTask = null;
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Task.Run does not throw for a cancelled token, so the catch is reached only from
                // the check above, while runTask is still null.
                return runTask = Task.Run(function, cancellationToken);
            }
            catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
            {
                return runTask;
            }
        }

        public static Task Run(Action action, CancellationToken cancellationToken)
        {
            Task runTask = null;
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                return runTask = Task.Run(action, cancellationToken);
            }
            catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
            {
                return runTask;
            }
        }

        /// <summary>
        /// Same contract as the overloads above: null when the token is already cancelled,
        /// otherwise whatever Task.Run returns.
        /// </summary>
        public static Task<TResult> Run<TResult>(Func<TResult> function, CancellationToken cancellationToken)
        {
            Task<TResult> runTask = null;
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                return runTask = Task.Run(function, cancellationToken);
            }
            catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
            {
                return runTask;
            }
        }

        public static Task<TResult> Run<TResult>(Func<Task<TResult>> function, CancellationToken cancellationToken)
        {
            Task<TResult> runTask = null;
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                return runTask = Task.Run(function, cancellationToken);
            }
            catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
            {
                return runTask;
            }
        }

        /// <summary>
        /// Cancellation before or during the wait is swallowed, so returning from here does not
        /// mean every task finished; callers must check the tasks themselves.
        /// </summary>
        public static void WaitAll(Task[] tasks, CancellationToken cancellationToken)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                Task.WaitAll(tasks, cancellationToken);
            }
            catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
            { }
        }

        /// <summary>
        /// False covers both timeout and cancellation. For example, with a 500 ms timeout and a
        /// task still running at 500 ms the result is false, the same as if the token had been
        /// cancelled at 200 ms.
        /// </summary>
        public static bool WaitAll(Task[] tasks, int millisecondsTimeout, CancellationToken cancellationToken)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();               
                return Task.WaitAll(tasks, millisecondsTimeout, cancellationToken);
            }
            catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
            {
                return false;
            }
        }

        public static int WaitAny(Task[] tasks, CancellationToken cancellationToken)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                return Task.WaitAny(tasks, cancellationToken);
            }
            catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
            {
                // Task.WaitAny returns the index of the first finished task, or -1 on timeout, so
                // -2 is a value it never produces and marks cancellation.
                return -2;
            }
        }

        /// <summary>
        /// Example with three tasks: the second one finishing first gives 1, none finishing within
        /// the timeout gives -1, and a cancelled token gives -2.
        /// </summary>
        public static int WaitAny(Task[] tasks, int millisecondsTimeout, CancellationToken cancellationToken)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                return Task.WaitAny(tasks, millisecondsTimeout, cancellationToken);
            }
            catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
            {
                return -2;
            }
        }
    }
}
