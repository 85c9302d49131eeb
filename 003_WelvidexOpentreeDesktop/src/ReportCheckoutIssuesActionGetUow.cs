/*
 * Fetches the checkout issues report for one task item from the documents web service.
 * ReportCheckoutIssuesActionGetUowInput carries the action, item, connection and cancellation
 * token. Run resolves the documents service address through the connection's directory and opens a
 * DocumentsApi client with the connection's identity and the core model's SSL validation setting.
 * It returns the server's response for the item's instance, child and child task identifiers.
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
    /// An immutable request bundle: the constructor rejects a null action, item or connection with
    /// ArgumentNullException, while the token, being a struct, is kept as passed.
    /// </summary>
    public class ReportCheckoutIssuesActionGetUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public ReportCheckoutIssuesActionGetUowInput(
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
    /// The checkout issues overview view model awaits this in Initialise and copies the response's
    /// issues into its list.
    /// </summary>
    [IocType]
    class ReportCheckoutIssuesActionGetUow
        : IReportCheckoutIssuesActionGetUow
        , IUnitOfWork<ReportCheckoutIssuesActionGetResponse>
    {
        private readonly IReportCheckoutIssuesActionGetUowAggregateService _ioc;
        private readonly ReportCheckoutIssuesActionGetUowInput _input;

        public ReportCheckoutIssuesActionGetUow(
            IReportCheckoutIssuesActionGetUowAggregateService ioc,
            ReportCheckoutIssuesActionGetUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<ReportCheckoutIssuesActionGetResponse> Run()
        {
            // The address lookup and the request share the input's token; the client lives for
            // this one call only and is disposed once the awaited response is in hand.
            using (var documentApi = new DocumentsApi(
                await this._input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, this._input.CancellationToken),
                this._input.Connection.Identity(),
                this._ioc.CoreModel.Service().DisableSSLValidation))
                return (await documentApi.ReportCheckoutIssuesActionGet(
                    this._input.Item.InstanceId,
                    this._input.Item.ChildId,
                    this._input.Item.ChildTaskId,
                    this._input.CancellationToken));
        }
    }
}
