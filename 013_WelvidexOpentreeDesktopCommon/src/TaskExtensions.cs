using System;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop.Common
{
    internal static class TaskExtensions
    {
        /// <summary>
        /// Lets the task run on without waiting for it; an exception it ends with goes to the
        /// error handler, or is thrown on the caller's context when there is none.
        /// </summary>
        public static async void FireAndForgetSafeAsync(this Task task, Action<Exception> errorHandler)
        {
            try
            {
                await task;
            }
            catch (Exception ex) when (errorHandler != null)
            {
                errorHandler(ex);
            }
        }
    }
}
