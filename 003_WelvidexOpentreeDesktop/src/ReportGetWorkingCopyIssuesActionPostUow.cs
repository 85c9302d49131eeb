/*
 * Tells the server that a report-get-working-copy-issues action is done. The input bundles the
 * action, the child task item, the connection and a cancellation token. Run looks up the documents
 * service address, opens a DocumentsApi client with the connection's identity and posts for that
 * child task; unlike the post-get-working-copy post, it sends no error flag.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The three references are required and throw when null; the token is a value type and may be
    /// left as its default.
    /// </summary>
    public class ReportGetWorkingCopyIssuesActionPostUowInput
    {
        public ReportGetWorkingCopyIssuesActionPostUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken)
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
    internal class ReportGetWorkingCopyIssuesActionPostUow : IReportGetWorkingCopyIssuesActionPostUow
    {
        private readonly IReportGetWorkingCopyIssuesActionPostUowAggregateService _ioc;
        private readonly ReportGetWorkingCopyIssuesActionPostUowInput _input;

        public ReportGetWorkingCopyIssuesActionPostUow(IReportGetWorkingCopyIssuesActionPostUowAggregateService ioc, ReportGetWorkingCopyIssuesActionPostUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// The item's InstanceId, ChildId and ChildTaskId name the child task being completed. The
        /// client is disposed when Run returns, and any failure propagates to the caller.
        /// </summary>
        public async Task Run()
        {
            var uri = await this._input.Connection.Directory().GetServiceAddress(Core.Service.Application.DocumentsApi.WellKnownServiceName, this._input.CancellationToken);

            using var documentApi = new Core.Service.Application.DocumentsApi(uri, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation);
            await documentApi.ReportGetWorkingCopyIssuesActionPost(this._input.Item.InstanceId, this._input.Item.ChildId, this._input.Item.ChildTaskId, this._input.CancellationToken);
        }
    }
}
