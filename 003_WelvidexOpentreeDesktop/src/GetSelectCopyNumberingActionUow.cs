/*
 * Fetches the numbering choices for one copy action task item from the folder service. The input
 * object carries the task item, connection and cancellation token, and it rejects null references.
 * The unit of work finds the folder service address through the connection's directory and opens a
 * FolderApi with the connection's identity and the core service's SSL validation setting. It
 * returns the SelectCopyNumberingAction response for the item unchanged, and the numbering step
 * view model reads its formats, required values and issued sequences from that response.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop
{
    class GetSelectCopyNumberingActionUowInput
    {
        public ActionInformation        ActionInformation { get; }
        public ActionTaskItem           Item              { get; }
        public IClusterModel            Connection        { get; }
        public CancellationToken        CancellationToken { get; }

        public GetSelectCopyNumberingActionUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item              = item              ?? throw new ArgumentNullException(nameof(item));
            Connection        = connection        ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [Autofac.Extras.Bootstrap.IocType]
    class GetSelectCopyNumberingActionUow : IGetSelectCopyNumberingActionUow
    {
        readonly IGetSelectCopyNumberingActionUowAggregateService _ioc;
        readonly GetSelectCopyNumberingActionUowInput             _input;

        /// <summary>
        /// Takes the input before the aggregate service, the reverse of the copy-folder-details
        /// units of work. Both arguments are null-checked.
        /// </summary>
        public GetSelectCopyNumberingActionUow(GetSelectCopyNumberingActionUowInput input, IGetSelectCopyNumberingActionUowAggregateService ioc)
        {
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// The using declaration keeps the client alive until the awaited request returns, then
        /// disposes it as the method exits.
        /// </summary>
        public async Task<SelectCopyNumberingActionGetResponse> Run()
        {
            Uri httpsAddress    = await this._input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, this._input.CancellationToken);
            using FolderApi api = new FolderApi(httpsAddress, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation);

            SelectCopyNumberingActionGetResponse dto = await api.SelectCopyNumberingAction( this._input.Item.InstanceId,
                                                                                            this._input.Item.ChildId,
                                                                                            this._input.Item.ChildTaskId,
                                                                                            this._input.CancellationToken);
            return dto;
        }
    }
}
