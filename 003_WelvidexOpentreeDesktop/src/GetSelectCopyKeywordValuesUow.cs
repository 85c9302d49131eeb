using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Encapsulates the IOC input to the <see cref="GetSelectCopyKeywordValuesUow"/>.
    /// </summary>
    internal class GetSelectCopyKeywordValuesUowInput
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="actionInformation">The <see cref="ActionInformation"/> of the active action.</param>
        /// <param name="item">The current item.</param>
        /// <param name="connection">The host key.</param>
        /// <param name="cancellationToken"><see cref="System.Threading.CancellationToken"/> for cancellation of this task (optional).</param>
        public GetSelectCopyKeywordValuesUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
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
    /// Provides services to <see cref="GetSelectCopyKeywordValuesUow"/> via the Inversion of Control.
    /// </summary>
    [IocType]
    internal class GetSelectCopyKeywordValuesUow : IGetSelectCopyKeywordValuesUow
    {
        #region Dependent Services

        private readonly IGetSelectCopyKeywordValuesUowAggregateService _ioc;

        #endregion // Dependent Services

        private readonly GetSelectCopyKeywordValuesUowInput _input;

        public GetSelectCopyKeywordValuesUow(GetSelectCopyKeywordValuesUowInput input, IGetSelectCopyKeywordValuesUowAggregateService ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Loads the keyword values of the copy for the item's instance, child and child task.
        /// </summary>
        public async Task<SelectCopyKeywordValuesActionGetResponse> Run()
        {
            // The folder service address is resolved for each call rather than cached.
            var folderServiceAddress = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);

            using (FolderApi folderApi = new FolderApi(folderServiceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Awaiting inside the using block keeps the client alive until the response
                // arrives.
                return await folderApi.SelectCopyKeywordValues(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
            }
        }
    }
}
