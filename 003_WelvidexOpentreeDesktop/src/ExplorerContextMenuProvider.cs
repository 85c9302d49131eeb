/*
 * Supplies the explorer's navigation and grid view context menus. Initialise must complete before
 * either menu is requested, because it creates both menu view models on the UI dispatcher for the
 * given view. Each later request refreshes the same menu instance and returns it, so one instance
 * serves every opening. The dispatcher provider starts as a CoreUIDispatcher and can be replaced
 * through the IDispatcherProviderConsumer interface. Disposing the provider disposes the
 * navigation menu.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu;

namespace Welvidex.Opentree.Desktop
{
    public class ExplorerContextMenuProviderInput
    {
        public Welvidex.Opentree.IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public ExplorerContextMenuProviderInput(Welvidex.Opentree.IClusterModel connection, CancellationToken cancellationToken)
        {
            Connection = connection ?? throw new System.ArgumentNullException("connection");
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    [IocActivationCommand(CommandType = typeof(Welvidex.Opentree.Desktop.Common.SetDispatcherProviderOnActivationCommand))]
    internal class ExplorerContextMenuProvider : global::Welvidex.Opentree.Desktop.IExplorerContextMenuProvider, global::Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu.IContextMenuProvider, global::Welvidex.Opentree.Desktop.Common.IDispatcherProviderConsumer, global::System.IDisposable
    {
        private readonly IExplorerContextMenuProviderAggregateService _ioc;

        private readonly ExplorerContextMenuProviderInput _input;

        private INavigationContextMenuViewModel _navigationMenu;

        private IGridViewContextMenuViewModel _gridViewMenu;

        /// <summary>
        /// Default dispatcher used until SetDispatcherProvider supplies another, which must not be
        /// null.
        /// </summary>
        protected ICoreUIDispatcherProvider _dispatcherProvider = new Welvidex.Opentree.Desktop.Common.CoreUIDispatcher();

        public ExplorerContextMenuProvider(IExplorerContextMenuProviderAggregateService ioc, ExplorerContextMenuProviderInput input)
        {
            _ioc = ioc ?? throw new System.ArgumentNullException("ioc");
            _input = input ?? throw new System.ArgumentNullException("input");
        }

        /// <summary>
        /// The two menus are created one after the other, each on the dispatcher at normal
        /// priority. Both receive the view id, connection and cancellation token, and cancelling
        /// the token can end the wait before the menus are created. Until this completes, both menu
        /// fields are null and the Get methods fail.
        /// </summary>
        public async Task Initialise(System.Guid viewId)
        {
            _navigationMenu = await this._dispatcherProvider.InvokeAsync<INavigationContextMenuViewModel>(() =>
            {
                return this._ioc.CreateNavigationContextMenuViewModel(new NavigationContextMenuViewModelInput(viewId, this._input.Connection, this._input.CancellationToken));
            }, DispatcherPriority.Normal, this._input.CancellationToken);
            this._gridViewMenu = await this._dispatcherProvider.InvokeAsync<IGridViewContextMenuViewModel>(() =>
            {
                return this._ioc.CreateGridViewContextMenuViewModel(new GridViewContextMenuViewModelInput(viewId, this._input.Connection, this._input.CancellationToken));
            }, DispatcherPriority.Normal, this._input.CancellationToken);
        }

        /// <summary>
        /// The menu is refreshed synchronously with the close callback and the clicked item's data
        /// context, then returned. Callers receive the same instance each time.
        /// </summary>
        public IContextMenu? GetNavigationMenu(System.Action closeContextMenu, object dataContext)
        {
            this._navigationMenu.Refresh(closeContextMenu, dataContext);
            return this._navigationMenu;
        }

        /// <summary>
        /// Unlike the navigation menu, the grid view refresh is awaited before the menu is
        /// returned.
        /// </summary>
        public async Task<IContextMenu> GetGridViewMenu(System.Action closeContextMenu)
        {
            await this._gridViewMenu.Refresh(closeContextMenu);
            return this._gridViewMenu;
        }

        public IContextMenu GetSearchNavigationMenu(object dataContext)
        {
            throw new System.NotImplementedException();
        }

        void Welvidex.Opentree.Desktop.Common.IDispatcherProviderConsumer.SetDispatcherProvider(Welvidex.Opentree.Desktop.Common.ICoreUIDispatcherProvider dispatcherProvider)
        {
            this._dispatcherProvider = dispatcherProvider ?? throw new System.ArgumentNullException("dispatcherProvider");
        }

        public void Dispose()
        {
            this.Dispose(true);
            global::System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the navigation menu is disposed, through a cast to IDisposable; the grid view menu
        /// is left as it is.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            ((System.IDisposable)this._navigationMenu).Dispose();
        }
    }
}
