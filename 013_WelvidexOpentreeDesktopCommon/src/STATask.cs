using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Each call starts a new background STA thread; the token is only passed to func and never
    /// cancels the thread or the task.
    /// </summary>
    public static class STATask
    {
        /// <summary>
        /// Executes a function on its own, new <see cref="Thread"/>.
        /// <para>Use this instead of <see cref="Task.Run"/></para>
        /// </summary>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the Thread task.</returns>
        public static Task Run(Action func)
        {
            return Run((_, __) => func());
        }

        /// <summary>
        /// Executes a function on its own, new <see cref="Thread"/>.
        /// <para>Use this instead of <see cref="Task.Run"/></para>
        /// </summary>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the Thread task.</returns>
        public static Task Run(Action<Thread> func)
        {
            return Run((_, t) => func(t));
        }

        /// <summary>
        /// Executes a function on its own, new <see cref="Thread"/>.
        /// <para>Use this instead of <see cref="Task.Run"/></para>
        /// </summary>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the Thread task.</returns>
        public static Task Run(Action<CancellationToken> func, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Run((ct, _) => func(ct), cancellationToken);
        }

        /// <summary>
        /// Executes a function on its own, new <see cref="Thread"/>.
        /// <para>Use this instead of <see cref="Task.Run"/></para>
        /// </summary>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the Thread task.</returns>
        public static Task Run(Action func, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Run((_, __) => func(), cancellationToken);
        }

        /// <summary>
        /// Executes a function on its own, new <see cref="Thread"/>.
        /// <para>Use this instead of <see cref="Task.Run"/></para>
        /// </summary>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the Thread task.</returns>
        /// <exception cref="ArgumentNullException">function is null</exception>
        public static Task Run(Action<CancellationToken, Thread> func, CancellationToken cancellationToken = default(CancellationToken))
        {
            var tcs = new TaskCompletionSource<Object>();
            // The variable is assigned before the lambda runs, so func receives the thread it is
            // running on.
            Thread thread = null;
            thread = new Thread(() =>
            {
                try
                {
                    func(cancellationToken, thread);
                    // Exceptions are moved onto the task, so they surface on await instead of
                    // ending the process on the worker thread.
                    tcs.SetResult(null);
                }
                catch (Exception e)
                {
                    tcs.SetException(e);
                }
            });
            // STA must be set before Start; it cannot be changed once the thread is running.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            return tcs.Task;
        }

        /// <summary>
        /// Executes a function on its own, new <see cref="Thread"/>, and returns a value..
        /// </summary>
        /// <typeparam name="TResult">The type of the return value.</typeparam>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the Thread task and the returned value.</returns>
        public static Task<TResult> Run<TResult>(Func<TResult> func)
        {
            // The lambda takes a token, so this binds to the Func<CancellationToken, TResult>
            // overload; the same goes for the asynchronous form lower down.
            return Run((_) => func());
        }

        /// <summary>
        /// Executes a function on its own, new <see cref="Thread"/>, and returns a value..
        /// </summary>
        /// <typeparam name="TResult">The type of the return value.</typeparam>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the Thread task and the returned value.</returns>
        public static Task<TResult> Run<TResult>(Func<TResult> func, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Run((_) => func(), cancellationToken);
        }

        /// <summary>
        /// Executes a function on its own, new <see cref="Thread"/>, and returns a value..
        /// </summary>
        /// <typeparam name="TResult">The type of the return value.</typeparam>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the Thread task and the returned value.</returns>
        public static Task<TResult> Run<TResult>(Func<CancellationToken, TResult> func, CancellationToken cancellationToken = default(CancellationToken))
        {
            var tcs = new TaskCompletionSource<TResult>();
            var thread = new Thread(() =>
            {
                try
                {
                    // The result is set only if func returns; a thrown exception faults the task
                    // instead.
                    tcs.SetResult(func(cancellationToken));
                }
                catch (Exception e)
                {
                    tcs.SetException(e);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            return tcs.Task;
        }

        /// <summary>
        /// Executes an asynchronous function on its own, new <see cref="Thread"/>.
        /// <para>Use this instead of <see cref="Task.Run(Func{Task})"/></para>
        /// </summary>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the Thread task.</returns>
        /// <exception cref="ArgumentNullException">function is null</exception>
        public static Task Run(Func<Task> func)
        {
            // Only the start of func runs on the STA thread; after its first await, the rest
            // continues on whatever context that thread has, usually the thread pool.
            return Run(_ => func(), default(CancellationToken));
        }

        /// <summary>
        /// Executes an asynchronous function on its own, new <see cref="Thread"/>.
        /// <para>Use this instead of <see cref="Task.Run(Func{Task})"/></para>
        /// </summary>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the Thread task.</returns>
        /// <exception cref="ArgumentNullException">function is null</exception>
        public static Task Run(Func<Task> func, CancellationToken cancellationToken)
        {
            return Run(_ => func(), cancellationToken);
        }

        /// <summary>
        /// Executes an asynchronous function on its own, new <see cref="Thread"/>.
        /// <para>Use this instead of <see cref="Task.Run(Func{Task})"/></para>
        /// </summary>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the Thread task.</returns>
        /// <exception cref="ArgumentNullException">function is null</exception>
        public static Task Run(Func<CancellationToken, Task> func, CancellationToken cancellationToken)
        {
            var tcs = new TaskCompletionSource<Task>();
            var thread = new Thread(() =>
            {
                try
                {
                    tcs.SetResult(func(cancellationToken));
                }
                catch (Exception e)
                {
                    tcs.SetException(e);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            // Unwrap makes the returned task finish when the inner task finishes, not when the
            // thread returns it.
            return tcs.Task.Unwrap();
        }

        /// <summary>
        /// Executes an asynchronous function on its own, new <see cref="Thread"/>.
        /// <para>Use this instead of <see cref="Task.Run(Func{Task})"/></para>
        /// </summary>
        /// <param name="func">The function to execute.</param>
        /// <exception cref="ArgumentNullException">function is null</exception>
        public static void RunTask(Func<Task> func)
        {
            RunTask(_ => func());
        }

        /// <summary>
        /// Executes an asynchronous function on its own, new <see cref="Thread"/>.
        /// <para>Use this instead of <see cref="Task.Run(Func{Task})"/></para>
        /// </summary>
        /// <param name="func">The function to execute.</param>
        /// <exception cref="ArgumentNullException">function is null</exception>
        public static void RunTask(Func<Task> func, CancellationToken cancellationToken = default(CancellationToken))
        {
            RunTask(_ => func(), cancellationToken);
        }

        /// <summary>
        /// Executes an asynchronous function on its own, new <see cref="Thread"/>.
        /// <para>Use this instead of <see cref="Task.Run(Func{Task})"/></para>
        /// </summary>
        /// <param name="func">The function to execute.</param>
        /// <exception cref="ArgumentNullException">function is null</exception>
        public static void RunTask(Func<CancellationToken, Task> func, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                // Blocks the calling thread until the inner task completes; calling this on a
                // thread that the inner task must resume on would deadlock.
                Run(() => func(cancellationToken)).Wait();
            }
            catch (AggregateException e)
            {
                // Unwrap is assumed to take the inner exception out of the AggregateException, so
                // callers see the original type instead of the wrapper.
                throw e.Unwrap();
            }
        }

        /// <summary>
        /// Executes an asynchronous function on its own, new <see cref="Thread"/>, and returns a value..
        /// </summary>
        /// <typeparam name="TReturnType">The type of the return value.</typeparam>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the Thread task and the returned value.</returns>
        /// <exception cref="ArgumentNullException">function is null</exception>
        public static TReturnType RunTask<TReturnType>(Func<Task<TReturnType>> func)
        {
            return RunTask(_ => func());
        }

        /// <summary>
        /// Executes an asynchronous function on its own, new <see cref="Thread"/>, and returns a value..
        /// </summary>
        /// <typeparam name="TReturnType">The type of the return value.</typeparam>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the Thread task and the returned value.</returns>
        /// <exception cref="ArgumentNullException">function is null</exception>
        public static TReturnType RunTask<TReturnType>(Func<Task<TReturnType>> func, CancellationToken cancellationToken = default(CancellationToken))
        {
            return RunTask(_ => func(), cancellationToken);
        }

        /// <summary>
        /// Executes an asynchronous function on its own, new <see cref="Thread"/>, and returns a value..
        /// </summary>
        /// <typeparam name="TReturnType">The type of the return value.</typeparam>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the Thread task and the returned value.</returns>
        /// <exception cref="ArgumentNullException">function is null</exception>
        public static TReturnType RunTask<TReturnType>(Func<CancellationToken, Task<TReturnType>> func, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                // Result blocks like Wait, and failures are rethrown without the
                // AggregateException wrapper.
                return Run(() => func(cancellationToken), cancellationToken).Result;
            }
            catch (AggregateException e)
            {
                throw e.Unwrap();
            }
        }


        /// <summary>
        /// Executes an asynchronous function on its own, new <see cref="Thread"/>, and returns a value…
        /// </summary>
        /// <typeparam name="TResult">The type of the return value.</typeparam>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the Thread task and the returned value.</returns>
        /// <exception cref="ArgumentNullException">function is null</exception>
        public static Task<TResult> Run<TResult>(Func<Task<TResult>> func)
        {
            return Run((_) => func());
        }

        /// <summary>
        /// Executes an asynchronous function on its own, new <see cref="Thread"/>, and returns a value…
        /// </summary>
        /// <typeparam name="TResult">The type of the return value.</typeparam>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the Thread task and the returned value.</returns>
        /// <exception cref="ArgumentNullException">function is null</exception>
        public static Task<TResult> Run<TResult>(Func<Task<TResult>> func, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Run((_) => func(), cancellationToken);
        }

        /// <summary>
        /// Executes an asynchronous function on its own, new <see cref="Thread"/>, and returns a value…
        /// </summary>
        /// <typeparam name="TResult">The type of the return value.</typeparam>
        /// <param name="func">The function to execute.</param>
        /// <returns>Task containing the Thread task and the returned value.</returns>
        /// <exception cref="ArgumentNullException">function is null</exception>
        public static Task<TResult> Run<TResult>(Func<CancellationToken, Task<TResult>> func, CancellationToken cancellationToken = default(CancellationToken))
        {
            var tcs = new TaskCompletionSource<Task<TResult>>();
            var thread = new Thread(() =>
            {
                try
                {
                    tcs.SetResult(func(cancellationToken));
                }
                catch (Exception e)
                {
                    tcs.SetException(e);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            // Unwrap passes through the inner task's faulted or cancelled state as well as its
            // value.
            return tcs.Task.Unwrap();
        }
    }
}
