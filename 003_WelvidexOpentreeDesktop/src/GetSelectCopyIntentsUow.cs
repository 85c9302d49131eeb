using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Encapsulates the IOC input to the <see cref="GetSelectCopyIntentsUow"/>.
    /// </summary>
    internal class GetSelectCopyIntentsUowInput
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="actionInformation">The <see cref="ActionInformation"/> of the active action.</param>
        /// <param name="item">The current item.</param>
        /// <param name="connection">The host key.</param>
        /// <param name="cancellationToken"><see cref="System.Threading.CancellationToken"/> for cancellation of this task (optional).</param>
        public GetSelectCopyIntentsUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // Action information, item and connection are required; a null fails here rather than
            // inside Run.
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // A default token is accepted and means the request cannot be cancelled.
            CancellationToken = cancellationToken;
        }

        /// <summary>
        /// The <see cref="ActionInformation"/> describing the action.
        /// </summary>
        public ActionInformation ActionInformation { get; }

        /// <summary>
        /// The current item.
        /// </summary>
        public ActionTaskItem Item { get; }

        /// <summary>
        /// The host key.
        /// </summary>
        public IClusterModel Connection { get; }

        /// <summary>
        /// <see cref="System.Threading.CancellationToken"/> for cancellation of this task.
        /// </summary>
        public System.Threading.CancellationToken CancellationToken { get; }
    }

    /// <summary>
    /// Provides services to <see cref="GetSelectCopyIntentsUow"/> via the Inversion of Control.
    /// </summary>
    [IocType]
    internal class GetSelectCopyIntentsUow : IGetSelectCopyIntentsUow
    {
        #region Dependent Services

        private readonly IGetSelectCopyIntentsUowAggregateService _ioc;

        #endregion // Dependent Services

        private readonly GetSelectCopyIntentsUowInput _input;

        public GetSelectCopyIntentsUow(GetSelectCopyIntentsUowInput input, IGetSelectCopyIntentsUowAggregateService ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Fetches the intent tree and source document for the item's instance, child and child
        /// task.
        /// </summary>
        public async Task<SelectCopyIntentActionGetResponse> Run()
        {
            // The folder service address is resolved for each call rather than cached.
            var folderServiceAddress = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);

            // The client is disposed when the using block ends, after the awaited response has
            // been returned.
            using (FolderApi folderApi = new FolderApi(folderServiceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Awaiting inside the using block keeps the client alive until the response
                // arrives; returning the task without awaiting would dispose it too early.
                return await folderApi.SelectCopyIntents(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
            }
        }
    }
}
