/*
 * Keeps, for each open view id, an available-task manager, a user-task message manager and the
 * view's state, as one shared instance. Initialise must come first: it stores the connection
 * passed to each available-task manager and the token passed to both kinds of manager. ViewCreated
 * builds both managers through factory delegates and awaits only the available-task manager's
 * Initialise. ViewClosed disposes the managers and removes all three entries, and the getters
 * return null with a warning for unknown ids.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using System.Collections.Generic;
using System.Linq;

namespace Welvidex.Opentree.Desktop
{
    [IocType(InstanceScope.SingleInstance)]
    internal class ViewManager : IViewManager
    {
        private readonly IViewManagerAggregateService _ioc;
        private readonly IDictionary<Guid, IUserTaskMessageManager> _userTaskMessageManagers = new Dictionary<Guid, IUserTaskMessageManager>();
        private readonly IDictionary<Guid, IAvailableTaskManager> _availableTaskManagers = new Dictionary<Guid, IAvailableTaskManager>();

        private readonly Dictionary<Guid, ViewStateDto> _viewStates = new Dictionary<Guid, ViewStateDto>();

        private IClusterModel _connection;
        private CancellationToken _cancellationToken;

        public ViewManager(IViewManagerAggregateService ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
        }

        public Task Initialise(IClusterModel connection, CancellationToken cancellationToken)
        {
            if (connection == null) throw new ArgumentNullException(nameof(connection));

            // The connection and token are kept for this instance's lifetime; a second call
            // affects only views created afterwards.
            _connection = connection ?? throw new ArgumentNullException(nameof(connection));
            _cancellationToken = cancellationToken;

            return Task.CompletedTask;
        }

        public async Task ViewCreated(CreateViewResponse viewInformation)
        {
            if (viewInformation == null) throw new ArgumentNullException(nameof(viewInformation));

            // A view id already present is logged and ignored, leaving its managers and state
            // unchanged.
            if (_availableTaskManagers.ContainsKey(viewInformation.ViewId))
            {
                Serilog.Log.Warning($"{this}: View created {viewInformation.ViewId}, but already registered");
                return;
            }

            Serilog.Log.Debug($"{this}: View created");

            _availableTaskManagers[viewInformation.ViewId] = _ioc.CreateAvailableTasks.Invoke(new AvailableTasksInput(viewInformation.ViewId, _connection, _cancellationToken));
            _userTaskMessageManagers[viewInformation.ViewId] = _ioc.CreateUserTaskMessageManager.Invoke(new UserTaskMessageManagerInput(viewInformation.ViewId, _cancellationToken));

            // If this Initialise throws, both managers stay registered but no view state is
            // recorded, so ViewState returns null for that id.
            await Task.WhenAll(
                _availableTaskManagers[viewInformation.ViewId].Initialise());

            SetViewStates(viewInformation.ViewId, viewInformation.ViewState);
        }

        private void SetViewStates(Guid viewId, ViewStateDto viewState)
        {
            // The first state recorded for an id is kept; a later one is logged and dropped.
            if (_viewStates.ContainsKey(viewId))
            {
                Serilog.Log.Warning($"{this}: View created {viewId}, but already registered");
                return;
            }

            _viewStates[viewId] = viewState;
        }

        public ViewStateDto ViewState(Guid viewId)
        {
            // Null covers both an unknown id and a null state stored at creation.
            if (!_viewStates.ContainsKey(viewId))
            {
                return null;
            }

            return _viewStates[viewId];
        }

        public Task ViewClosed(Guid viewId)
        {
            // Presence in the available-task dictionary stands for the whole view; an id without
            // such an entry is only logged.
            if (!_availableTaskManagers.ContainsKey(viewId))
            {
                Serilog.Log.Warning($"{this}: View closed {viewId}, no view registered");
                return Task.CompletedTask;
            }

            Serilog.Log.Debug($"{this}: View closed");

            // Both managers are disposed and then all three entries are removed, so afterwards
            // every getter yields null for this id.
            _availableTaskManagers[viewId].Dispose();
            _userTaskMessageManagers[viewId].Dispose();

            _availableTaskManagers.Remove(viewId);
            _userTaskMessageManagers.Remove(viewId);
            _viewStates.Remove(viewId);

            return Task.CompletedTask;
        }

        public IUserTaskMessageManager GetUserTaskMessageManager(Guid viewId)
        {
            if (!_userTaskMessageManagers.ContainsKey(viewId))
            {
                Serilog.Log.Warning($"{this}: GetUserTaskMessageManager {viewId}, no view registered");
                return null;
            }

            return _userTaskMessageManagers[viewId];
        }

        public IAvailableTaskManager GetAvailableTaskManager(Guid viewId)
        {
            if (!_availableTaskManagers.ContainsKey(viewId))
            {
                Serilog.Log.Warning($"{this}: GetAvailableTasks {viewId}, no view registered");
                return null;
            }

            return _availableTaskManagers[viewId];
        }

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            // Copies the values to a list before disposing, so the dictionary is not enumerated
            // during the disposal calls; only values implementing IDisposable are disposed.
            foreach (var item in _availableTaskManagers.Values.OfType<IDisposable>().ToList())
            {
                item.Dispose();
            }

            foreach (var item in _userTaskMessageManagers.Values.OfType<IDisposable>().ToList())
            {
                item.Dispose();
            }

            _availableTaskManagers.Clear();
            _userTaskMessageManagers.Clear();
        }

        #endregion
    }
}
