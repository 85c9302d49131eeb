/*
 * Fetches the current copy-basic-folder-details state for one action task item from the folder
 * service. The input object holds the task item, the cluster connection and a cancellation token,
 * and it rejects null references when it is built. The unit of work finds the service address
 * through the connection's directory. It then opens a FolderApi with the connection's identity and
 * the core service's SSL validation setting, and returns the response unchanged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop
{
    public class CopyBasicFolderDetailsActionGetUowInput
    {
        public ActionInformation     ActionInformation { get; }
        public ActionTaskItem        Item              { get; }
        public IClusterModel         Connection        { get; }
        public CancellationToken     CancellationToken { get; }


        /// <summary>
        /// Only the reference arguments are null-checked; a default CancellationToken is accepted
        /// and never signals cancellation.
        /// </summary>
        public CopyBasicFolderDetailsActionGetUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item              = item              ?? throw new ArgumentNullException(nameof(item));
            Connection        = connection        ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [Autofac.Extras.Bootstrap.IocType]
    class CopyBasicFolderDetailsActionGetUow : ICopyBasicFolderDetailsActionGetUow
    {
        readonly ICopyBasicFolderDetailsActionGetUowAggregateService _ioc;
        readonly CopyBasicFolderDetailsActionGetUowInput             _input;

        public CopyBasicFolderDetailsActionGetUow(ICopyBasicFolderDetailsActionGetUowAggregateService ioc, CopyBasicFolderDetailsActionGetUowInput input)
        {
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Each call resolves the address and builds a new FolderApi. The using declaration
        /// disposes that client when the method exits, which is only after the awaited request has
        /// completed.
        /// </summary>
        public async Task<CopyBasicFolderDetailsActionGetResponse> Run()
        {
            Uri httpsAddress    = await this._input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, this._input.CancellationToken);
            using FolderApi api = new FolderApi(httpsAddress, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation);

            // The item's InstanceId, ChildId and ChildTaskId together address the request, and the
            // input's token is forwarded to it.
            CopyBasicFolderDetailsActionGetResponse dto = await api.CopyBasicFolderDetailsAction( this._input.Item.InstanceId,
                                                                                     this._input.Item.ChildId,
                                                                                     this._input.Item.ChildTaskId,
                                                                                     this._input.CancellationToken);
            return dto;
        }
    }
}
