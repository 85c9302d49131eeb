/*
 * Posts the checkout issues step for one task item to the documents web service.
 * ReportCheckoutIssuesActionPostUowInput carries the action, item, connection and cancellation
 * token. Run resolves the service address from the connection's directory and opens a DocumentsApi
 * client with the connection's identity and the core model's SSL validation setting. It then posts
 * with the item's instance, child and child task identifiers and returns no value.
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
    /// Every property is set once in the constructor, and a null action, item or connection
    /// argument throws ArgumentNullException.
    /// </summary>
    public class ReportCheckoutIssuesActionPostUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public ReportCheckoutIssuesActionPostUowInput(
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

    /// <summary>
    /// Built and run by the checkout issues overview view model's OnNext, which its Next command
    /// calls.
    /// </summary>
    [IocType]
    class ReportCheckoutIssuesActionPostUow
        : IReportCheckoutIssuesActionPostUow
        , IUnitOfWork
    {
        private readonly IReportCheckoutIssuesActionPostUowAggregateService _ioc;
        private readonly ReportCheckoutIssuesActionPostUowInput _input;

        public ReportCheckoutIssuesActionPostUow(
            IReportCheckoutIssuesActionPostUowAggregateService ioc,
            ReportCheckoutIssuesActionPostUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Faults from the lookup or the post surface through the returned task; the client is
        /// created only after the address has resolved.
        /// </summary>
        public async Task Run()
        {
            using (var documentApi = new DocumentsApi(
                await this._input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, this._input.CancellationToken),
                this._input.Connection.Identity(),
                this._ioc.CoreModel.Service().DisableSSLValidation))
                await documentApi.ReportCheckoutIssuesActionPost(
                    this._input.Item.InstanceId,
                    this._input.Item.ChildId,
                    this._input.Item.ChildTaskId,
                    this._input.CancellationToken);
        }
    }
}
