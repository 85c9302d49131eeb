/*
 * Setup points the given CoreUIDispatcher at the calling thread's dispatcher, so it must run on
 * the UI thread before anything uses Dispatcher or InvokeRequired.
 */
using System;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Common
{
    [IocType]
    internal class SetupCoreUIDispatcher : ISetupCoreUIDispatcher
    {
        #region FIELDS
        private readonly CoreUIDispatcher _coreDispatcherProvider;
        #endregion

        #region CONSTRUCTOR

        public SetupCoreUIDispatcher(CoreUIDispatcher coreDispatcherProvider)
        {
            _coreDispatcherProvider = coreDispatcherProvider ?? throw new ArgumentNullException(nameof(coreDispatcherProvider));
        }
        #endregion

        #region METHODS

        public void Setup()
        {
            // CurrentDispatcher creates a dispatcher if the calling thread has none.
            _coreDispatcherProvider.Dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
        }
        #endregion
    }
}
