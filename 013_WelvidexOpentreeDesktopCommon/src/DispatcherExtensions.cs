namespace Welvidex.Opentree.Desktop.Common
{
    using System.Windows.Threading;

    /// <summary>
    /// <see cref="Dispatcher"/> extensions.
    /// </summary>
    public static class DispatcherExtensions
    {
        /// <summary>
        /// Determines whether invoking is required.
        /// </summary>
        /// <param name="dispatcher">The dispatcher.</param>
        /// <returns>True if invoking is required, false otherwise.</returns>
        public static bool InvokeRequired(this Dispatcher dispatcher)
        {
            // Compares the calling thread's dispatcher with the target; if the calling thread has
            // none, CurrentDispatcher creates one.
            return !Dispatcher.CurrentDispatcher.Equals(dispatcher);
        }
    }
}
