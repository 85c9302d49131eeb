/*
 * Tells the documents web service to carry out the post-copyout step for one task item.
 * PostCopyoutActionUowInput holds the action, item, connection and cancellation token. Run
 * resolves the service address from the connection's directory and opens a DocumentsApi client
 * with the connection's identity and the core model's SSL validation setting. It then posts for
 * the item's instance, child and child task identifiers. Nothing is returned; the task finishes
 * when the post does.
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
    /// <summary>
    /// Every constructor argument except the token must be non-null or ArgumentNullException is
    /// thrown, so Run can dereference Item and Connection without checks.
    /// </summary>
    public class PostCopyoutActionUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public PostCopyoutActionUowInput(
            ActionInformation actionInformation,
            ActionTaskItem item,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            this.ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            this.Item = item ?? throw new ArgumentNullException(nameof(item));
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    class PostCopyoutActionUow
        : IPostCopyoutActionUow
        , IUnitOfWork
    {
        private readonly IPostCopyoutActionUowAggregateService _ioc;
        private readonly PostCopyoutActionUowInput _input;

        public PostCopyoutActionUow(
            IPostCopyoutActionUowAggregateService ioc,
            PostCopyoutActionUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }
        /// <summary>
        /// Exceptions from the address lookup or the post surface through the returned task; a
        /// failing post still disposes the client through the using block.
        /// </summary>
        public async Task Run()
        {
            using (var documentApi = new DocumentsApi(
                await this._input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, this._input.CancellationToken),
                this._input.Connection.Identity(),
                this._ioc.CoreModel.Service().DisableSSLValidation))
                await documentApi.PostCopyoutAction(
                    this._input.Item.InstanceId,
                    this._input.Item.ChildId,
                    this._input.Item.ChildTaskId,
                    this._input.CancellationToken);
        }
    }
}
