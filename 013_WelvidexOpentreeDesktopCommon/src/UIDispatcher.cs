namespace Welvidex.Opentree.Desktop.Common
{
    using Serilog;
    using System;
    using System.Windows.Threading;
    using Autofac.Extras.Bootstrap;

    /// <summary>
    /// Dispatcher to run on top of the application.
    /// </summary>
    [IocType(InstanceScope.Singleton)]
    public class UIDispatcher : IDisposable
    {
        #region FIELDS

        /// <summary>
        /// The UI dispatcher synchronization lock.
        /// </summary>
        private readonly object _syncLock = new object();

        /// <summary>
        /// The UI dispatcher field.
        /// </summary>
        private Dispatcher _uiDispatcher;
        #endregion

        /// <summary>
        /// Gets the Dispatcher to run the application on.
        /// </summary>
        /// <value>The UI dispatcher.</value>
        public Dispatcher Dispatcher
        {
            // The lock makes reads wait while StartDispatcher is swapping the dispatcher.
            get
            {
                lock (_syncLock)
                {
                    return _uiDispatcher;
                }
            }
        }

        public Dispatcher MainDispatcher { get; private set; }

        /// <summary>
        /// MainDispatcher is only stored here; it is separate from the dispatcher this class
        /// creates.
        /// </summary>
        public void Initialise(Dispatcher mainDispatcher)
        {
            MainDispatcher = mainDispatcher;
        }

        /// <summary>
        /// Starts the dispatcher.
        /// </summary>
        public void StartDispatcher()
        {
            lock (_syncLock)
            {
                Log.Debug($"{this}: Starting");
                // Calling this again replaces the reference without shutting the old thread down,
                // so its loop keeps running.
                _uiDispatcher = DispatcherUtil
                    .CreateDispatcher();
                Log.Verbose($"{this}: Started");
            }
        }

        /// <summary>
        /// Stops the dispatcher.
        /// </summary>
        public void StopDispatcher()
        {
            // This method does not take the lock, so a call running at the same time as
            // StartDispatcher can miss the new dispatcher.
            _uiDispatcher?.InvokeShutdown();
            _uiDispatcher = null;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources. Is called by Dispose().
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources;
        /// false to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopDispatcher();
            }
        }

        #region IDisposable methods

        /// <summary>
        /// Dispose shuts the owned dispatcher thread down via StopDispatcher.
        /// </summary>
        public void Dispose()
        {
            // Cannot use Dispose(false) because unmanaged resource is not owned by us.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion IDisposable methods
    }
}
