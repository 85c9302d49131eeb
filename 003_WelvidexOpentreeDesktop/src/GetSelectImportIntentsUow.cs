/*
 * Fetches, for one action task item, the folder service's import intents response, which the
 * caller uses for the choose-intents step. GetSelectImportIntentsUowInput bundles the item, the
 * connection and a cancellation token. GetSelectImportIntentsUow.Run resolves the folder service
 * address from the connection's directory, opens a FolderApi client with the connection's identity
 * and the core model's DisableSSLValidation flag, and calls SelectImportIntents with the item's
 * instance, child and child task ids.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    using Autofac.Extras.Bootstrap;

    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Core.Service.Application;

    public class GetSelectImportIntentsUowInput
    {
        /// <summary>
        /// Null references are rejected at construction, so a bad input fails here rather than
        /// inside Run; the token may be CancellationToken.None.
        /// </summary>
        public GetSelectImportIntentsUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken)
        {
            this.ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            this.Item = item ?? throw new ArgumentNullException(nameof(item));
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }

        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }
    }

    [IocType]
    class GetSelectImportIntentsUow : IGetSelectImportIntentsUow
    {
        private readonly IGetSelectImportIntentsUowAggregateService _ioc;

        private readonly GetSelectImportIntentsUowInput _input;

        public GetSelectImportIntentsUow(IGetSelectImportIntentsUowAggregateService ioc, GetSelectImportIntentsUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<SelectImportIntentsActionGetResponse> Run()
        {
            // Each Run performs a fresh directory lookup before the request, and cancelling the
            // token can stop either call.
            var folderApiAddress = await this._input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, this._input.CancellationToken);

            // The client is disposed when Run ends, after the awaited request has finished,
            // because of the using declaration.
            using var folderApi = new FolderApi(folderApiAddress, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation);
            return await folderApi.SelectImportIntents(
                       this._input.Item.InstanceId,
                       this._input.Item.ChildId,
                       this._input.Item.ChildTaskId,
                       this._input.CancellationToken);
        }
    }
}
