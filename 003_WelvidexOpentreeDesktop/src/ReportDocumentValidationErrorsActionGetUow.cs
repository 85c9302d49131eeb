/*
 * Fetches the validation-errors report for one task item. The input class carries the action, the
 * item, the connection and a token. Run resolves a service address through the connection's
 * directory, using FolderApi's well-known service name, and builds a DocumentsApi client from that
 * address, the connection identity and the SSL-validation setting. It then requests the report by
 * the item's identifiers and returns the response unchanged. Exceptions are not caught here.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Parameters for one request, fixed at construction. Null references are rejected, while a
    /// default token is allowed.
    /// </summary>
    public class ReportDocumentValidationErrorsActionGetUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public ReportDocumentValidationErrorsActionGetUowInput(
			ActionInformation actionInformation,
			ActionTaskItem          item,
            IClusterModel           connection,
            CancellationToken       cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item              = item              ?? throw new ArgumentNullException(nameof(item));
            Connection        = connection        ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    /// <summary>
    /// Created through the container and bound to a single input for its lifetime.
    /// </summary>
    [IocType]
    internal class ReportDocumentValidationErrorsActionGetUow
        : IReportDocumentValidationErrorsActionGetUow
    {
        private readonly IReportDocumentValidationErrorsActionGetUowAggregateService _ioc;
        private readonly ReportDocumentValidationErrorsActionGetUowInput             _input;

        public ReportDocumentValidationErrorsActionGetUow(
            IReportDocumentValidationErrorsActionGetUowAggregateService ioc,
            ReportDocumentValidationErrorsActionGetUowInput             input)
        {
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<ReportValidationErrorsActionGetResponse> Run()
        {
            // The lookup key is FolderApi's well-known name, even though the client built below is
            // a DocumentsApi.
            var apiAddress = await _input.Connection
                                               .Directory()
                                               .GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);

            // The client is disposed when Run leaves, whether the request succeeds or throws.
            using var documentsApi = new DocumentsApi(apiAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // The instance, child and child-task identifiers together select the item whose errors
            // are returned.
            var result = await documentsApi.GetReportValidationErrorsAction(
                _input.Item.InstanceId,
                _input.Item.ChildId,
                _input.Item.ChildTaskId,
                _input.CancellationToken);

            return result;
        }
    }
}
