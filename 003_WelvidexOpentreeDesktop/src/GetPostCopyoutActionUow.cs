/*
 * Fetches the post-copyout action for one task item from the documents web service and returns the
 * server's response. Run first resolves the documents service address through the connection's
 * directory. It then builds a DocumentsApi client from that address, the connection's identity and
 * the core model's SSL validation setting, and sends a get request keyed by the item's instance,
 * child and child task identifiers.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Application.Common;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.WebApi;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    [IocType]
    class GetPostCopyoutActionUow
        : IGetPostCopyoutActionUow
        , IUnitOfWork<PostCopyoutActionGetResponse>
    {
        private readonly IGetPostCopyoutActionUowAggregateService _ioc;
        private readonly GetPostCopyoutActionUowInput _input;

        public GetPostCopyoutActionUow(
            IGetPostCopyoutActionUowAggregateService ioc,
            GetPostCopyoutActionUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<PostCopyoutActionGetResponse> Run()
        {
            // The client is disposed when the using block ends, which happens only after the
            // awaited request has returned.
            using (var documentApi = new DocumentsApi(
                await this._input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, this._input.CancellationToken),
                this._input.Connection.Identity(),
                this._ioc.CoreModel.Service().DisableSSLValidation))
                return (await documentApi.GetPostCopyoutAction(
                    this._input.Item.InstanceId,
                    this._input.Item.ChildId,
                    this._input.Item.ChildTaskId,
                    this._input.CancellationToken));
        }
    }
}
