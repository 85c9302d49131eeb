namespace Welvidex.Opentree.Desktop.Core
{
    using System;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using Serilog;

    /// <summary>Encapsulated methods to extended <see cref="System.Threading.Tasks.Task" />.</summary>    
    public static class TaskExtensions
    {
        /// <summary>Fails the fast on exception.</summary>
        /// <param name="task">The task to check exceptions on.</param>
        /// <returns>Returns same task with fast fail.</returns>
        /// <remarks>http://stackoverflow.com/questions/22532096/is-async-void-ok-for-a-top-level-event-handler.</remarks>
        [DebuggerNonUserCode]
        public static Task FailFastOnException(this Task task)
        {
            if (task == null)
            {
                throw new ArgumentNullException(nameof(task));
            }

            // Runs only when the task faults; cancelled or successful tasks pass through.
            task.ContinueWith(c =>
            {
                Log.Warning("Task Faulted");
                Log.Error(c.Exception.ToString());

                // Logs first because FailFast ends the process at once, without finally blocks or
                // unhandled-exception handlers.
                Environment.FailFast("Task faulted", c.Exception);
            },
            TaskContinuationOptions.OnlyOnFaulted |
            TaskContinuationOptions.ExecuteSynchronously);

            // Returns the same task, so callers can still await it; the continuation is attached
            // separately.
            return task;
        }
    }
}
