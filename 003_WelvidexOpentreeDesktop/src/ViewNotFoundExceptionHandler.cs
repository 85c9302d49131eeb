/*
 * Reacts to the server reporting that a view no longer exists by closing the main window bound to
 * that view id and asking for a new window. A singleton instance serialises handling with a
 * one-slot semaphore and remembers each handled view id. As a result, several faults for the same
 * view close its window and request a replacement at most once.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.WebApi;
using Serilog;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    [IocType(InstanceScope = InstanceScope.Singleton)]
    internal class ViewNotFoundExceptionHandler : IViewNotFoundExceptionHandler
    {
        private readonly IViewNotFoundExceptionHandlerAggregateService _ioc;
        /// <summary>
        /// Lets only one handler run at a time, so the check and the add on _handledViews cannot
        /// interleave between concurrent faults.
        /// </summary>
        private readonly SemaphoreSlim _concurrentHandling = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Lists the view ids already handled; entries are never removed while the singleton lives.
        /// </summary>
        private readonly System.Collections.Generic.List<Guid> _handledViews = new System.Collections.Generic.List<Guid>();

        public ViewNotFoundExceptionHandler(IViewNotFoundExceptionHandlerAggregateService ioc)
        {            
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
        }

        public async Task HandleException(WebApiFaultException<ViewNotFoundFault> ex)
        {
            // Logging happens before waiting on the semaphore, so every fault is logged, even one
            // later skipped as a repeat.
            Log.Warning($"{this}: ViewNotFoundFault for View {ex.Fault.ViewId}");
            Log.Error(ex.ToString());


            await this._concurrentHandling.WaitAsync();
            try
            {
            if (!this._handledViews.Contains(ex.Fault.ViewId))
            {
                // The id is recorded even when no open window matches it, so a later fault for the
                // same id does nothing.
                this._handledViews.Add(ex.Fault.ViewId);
                // A window matches only if its model is an IMainWindowViewModel with the faulted
                // view id. Any other model casts to null and never matches.
                var viewModel = this._ioc.ViewMediator.OpenWindows.Keys.FirstOrDefault(viewModel => (viewModel as IMainWindowViewModel)?.ViewId == ex.Fault.ViewId);
                if (viewModel != null)
                {
                    this._ioc.ViewMediator.CloseView(viewModel);
                    this._ioc.ApplicationMessenger.Send(new OpenNewWindowMessage(true));
                }
            }
            }
            finally
            {
                this._concurrentHandling.Release();
            }
        }
    }
}
