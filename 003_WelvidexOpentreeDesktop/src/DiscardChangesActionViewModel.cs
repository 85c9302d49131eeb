using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.WebApi;
using Serilog;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    #region Uow

    /// <summary>
    /// Input for the get discard changes action uow.
    /// </summary>
    public class GetDiscardChangesActionUowInput
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetDiscardChangesActionUowInput"/> class.
        /// </summary>
        /// <param name="actionInformation">The action information.</param>
        /// <param name="item">The item.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public GetDiscardChangesActionUowInput(
            ActionInformation actionInformation,
            ActionTaskItem item,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            // All three references are checked here, so the uow can use them without further null
            // checks.
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // The token is a struct and cannot be null; an unset token simply never cancels.
            CancellationToken = cancellationToken;
        }

        /// <summary>
        /// Gets the action information.
        /// </summary>
        /// <value>The action information.</value>
        public ActionInformation ActionInformation { get; }

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <value>The item.</value>
        public ActionTaskItem Item { get; }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <value>The connection.</value>
        public IClusterModel Connection { get; }

        /// <summary>
        /// Gets the cancellation token.
        /// </summary>
        /// <value>The cancellation token.</value>
        public CancellationToken CancellationToken { get; }
    }

    /// <summary>
    /// Fetching data required for discard changes action
    /// </summary>
    [IocType]
    internal class GetDiscardChangesActionUow : IGetDiscardChangesActionUow
    {
        private readonly IGetDiscardChangesActionUowAggregateService _ioc;
        private readonly GetDiscardChangesActionUowInput _input;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetDiscardChangesActionUow" /> class.
        /// </summary>
        /// <param name="ioc">The ioc.</param>
        /// <param name="input">The input.</param>
        /// <exception cref="System.ArgumentNullException">
        /// ioc
        /// or
        /// input
        /// </exception>
        public GetDiscardChangesActionUow(IGetDiscardChangesActionUowAggregateService ioc, GetDiscardChangesActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Run the uow.
        /// </summary>
        /// <returns>A task to wait on.</returns>
        public async Task<Application.DiscardChangesActionGetResponse> Run()
        {
            // The documents service address is looked up on each run rather than cached, so each
            // call uses the address the directory gives now.
            var uri = await _input.Connection.Directory().GetServiceAddress(Core.Service.Application.DocumentsApi.WellKnownServiceName, _input.CancellationToken);
            // The api client is disposed when the call returns or throws, so its connection does
            // not outlive the uow.
            using (var documentApi = new Core.Service.Application.DocumentsApi(uri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // The child task is identified on the server by instance, child and child task ids
                // together.
                return await documentApi.GetDiscardChangesAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
            }
        }
    }

    #endregion Uow

    #region Uow

    /// <summary>
    /// Input for the post discard changes action uow.
    /// </summary>
    public class PostDiscardChangesActionUowInput
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PostDiscardChangesActionUowInput"/> class.
        /// </summary>
        /// <param name="actionInformation">The action information.</param>
        /// <param name="item">The item.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public PostDiscardChangesActionUowInput(
            ActionInformation actionInformation,
            ActionTaskItem item,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            // All three references are checked here, so the uow can use them without further null
            // checks.
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }

        /// <summary>
        /// Gets the action information.
        /// </summary>
        /// <value>The action information.</value>
        public ActionInformation ActionInformation { get; }

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <value>The item.</value>
        public ActionTaskItem Item { get; }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <value>The connection.</value>
        public IClusterModel Connection { get; }

        /// <summary>
        /// Gets the cancellation token.
        /// </summary>
        /// <value>The cancellation token.</value>
        public CancellationToken CancellationToken { get; }
    }

    /// <summary>
    /// Clean up after discard action
    /// </summary>
    [IocType]
    internal class PostDiscardChangesActionUow : IPostDiscardChangesActionUow
    {
        /// <summary>
        /// Supplies the core model that decides whether SSL validation is disabled for the
        /// documents api.
        /// </summary>
        private readonly IPostDiscardChangesActionUowAggregateService _ioc;
        private readonly PostDiscardChangesActionUowInput _input;

        /// <summary>
        /// Initializes a new instance of the <see cref="PostDiscardChangesActionUow" /> class.
        /// </summary>
        /// <param name="ioc">The ioc.</param>
        /// <param name="input">The input.</param>
        /// <exception cref="System.ArgumentNullException">
        /// ioc
        /// or
        /// input
        /// </exception>
        public PostDiscardChangesActionUow(IPostDiscardChangesActionUowAggregateService ioc, PostDiscardChangesActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Run the uow.
        /// </summary>
        /// <returns>A task to wait on.</returns>
        public async Task Run()
        {
            // The address is looked up on each run, in the same way as the get uow.
            var uri = await _input.Connection.Directory().GetServiceAddress(Core.Service.Application.DocumentsApi.WellKnownServiceName, _input.CancellationToken);
            using (var documentApi = new Core.Service.Application.DocumentsApi(uri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Tells the server the local discard is done; the view model calls it only after
                // any local file has been removed.
                await documentApi.PostDiscardChangesAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
            }
        }
    }

    #endregion Uow

    /// <summary>
    /// Resolved by this key when a child task's current action is a discard-changes action.
    /// </summary>
    [IocType(Key = "DiscardChangesActionIdentifier")]
    internal class DiscardChangesActionViewModel : AbstractViewModel, IDiscardChangesActionViewModel
    {
        private readonly IDiscardChangesActionViewModelAggregateService _ioc;
        private readonly OverviewActionViewModelInput _input;

        /// <summary>
        /// Gets a value indicating whether this instance allow autoselect.
        /// </summary>
        public bool AllowAutoselect => true;

        /// <summary>
        /// Gets a value indicating whether this instance supports multiple.
        /// </summary>
        public bool SupportsMultiple => false;

        /// <summary>
        /// Gets the action information.
        /// </summary>
        /// <value>The action information.</value>
        public ActionInformation ActionInformation => _input.ActionInformation;

        /// <summary>
        /// Gets the action task item.
        /// </summary>
        /// <value>The action task item.</value>
        public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;

        /// <summary>
        /// ViewModel for discard changes action type.
        /// </summary>
        /// <param name="ioc">The ioc.</param>
        /// <param name="input">The input.</param>
        public DiscardChangesActionViewModel(IDiscardChangesActionViewModelAggregateService ioc, OverviewActionViewModelInput input)
        {
            // Both dependencies are required; the aggregate service creates the two uows used in
            // Initialise.
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        /// <returns></returns>
        public async Task Initialise()
        {
            // Paired with OperationEnded in the finally block, so the busy state is cleared even
            // when a step throws.
            OperationStarted();
            try
            {
                var response = await _ioc.GetDiscardChangesActionUow(new GetDiscardChangesActionUowInput(ActionInformation, ActionTaskItem, _input.Connection, _input.CancellationToken)).Run();
                // FileInfo is only a handle; the file is checked below and is not touched unless
                // it exists.
                var file = new FileInfo(response.LocalPath);
                // A direct-store document has no local copy to remove, and a file that is already
                // gone is skipped instead of failing the delete.
                if (!response.IsDirectStore && file.Exists)
                {
                    file.Delete();
                }

                // Runs only after the local file has been handled, so the server is never told of
                // a discard that failed locally.
                await _ioc.PostDiscardChangesActionUow(new PostDiscardChangesActionUowInput(ActionInformation, ActionTaskItem, _input.Connection, _input.CancellationToken)).Run();
            }
            catch (Exception ex)
            {
                Log.Warning($"{this}: Init Failed");
                Log.Error(ex.ToString());
                // Rethrown after logging so the caller sees the failure, unlike the notification
                // handlers in the export overview.
                throw;
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Handles any actions required to go next.
        /// </summary>
        /// <returns></returns>
        public Task OnNext()
        {
            return Task.CompletedTask;
        }
    }
}
