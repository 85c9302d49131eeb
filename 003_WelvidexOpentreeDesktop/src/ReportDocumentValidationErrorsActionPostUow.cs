/*
 * Posts the validation-errors action for one task item back to the server. The input class carries
 * the action, the item, the connection and a token. Run resolves a service address under
 * FolderApi's well-known service name and builds a DocumentsApi client with the connection
 * identity and the SSL-validation setting. It then posts the item's identifiers and returns
 * nothing. Exceptions propagate to the caller.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Parameters for one post, fixed at construction. Null references are rejected; the token may
    /// be default.
    /// </summary>
    public class ReportDocumentValidationErrorsActionPostUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public ReportDocumentValidationErrorsActionPostUowInput(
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
    internal class ReportDocumentValidationErrorsActionPostUow
        : IReportDocumentValidationErrorsActionPostUow
    {
        private readonly IReportDocumentValidationErrorsActionPostUowAggregateService _ioc;
        private readonly ReportDocumentValidationErrorsActionPostUowInput             _input;

        public ReportDocumentValidationErrorsActionPostUow(
            IReportDocumentValidationErrorsActionPostUowAggregateService ioc,
            ReportDocumentValidationErrorsActionPostUowInput             input)
        {
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            // Uses the same lookup key as the get step, FolderApi's well-known name.
            var apiAddress = await _input.Connection
                                               .Directory()
                                               .GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);

            // The client is disposed when Run leaves, including on failure.
            using var documentsApi = new DocumentsApi(apiAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // Identifies the item to the server by its instance, child and child-task identifiers.
            await documentsApi.PostReportValidationErrorsAction(
                _input.Item.InstanceId,
                _input.Item.ChildId,
                _input.Item.ChildTaskId,
                _input.CancellationToken);
        }
    }
}
