/*
 * Fetches the validation errors to report for a folder action task.
 * ReportValidationErrorsActionGetUowInput holds the action, the selected item, the cluster
 * connection and a cancellation token. Run resolves the folder service address from the
 * connection's directory, creates a FolderApi with the connection identity and the core service's
 * SSL-validation flag, and returns the GetReportValidationErrorsAction response, whose Errors list
 * ReportValidationErrorsActionViewModel displays.
 */
using System;
using System.Threading.Tasks;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop
{
    public class ReportValidationErrorsActionGetUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        public ReportValidationErrorsActionGetUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // There is no null check on the token; passing default disables cancellation for both
            // the address lookup and the request.
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal sealed class ReportValidationErrorsActionGetUow
        : IReportValidationErrorsActionGetUow, IUnitOfWork<ReportValidationErrorsActionGetResponse>
    {
        private readonly IReportValidationErrorsActionGetUowAggregateService _ioc;
        private readonly ReportValidationErrorsActionGetUowInput _input;

        public ReportValidationErrorsActionGetUow(IReportValidationErrorsActionGetUowAggregateService ioc, ReportValidationErrorsActionGetUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<ReportValidationErrorsActionGetResponse> Run()
        {
            // The using block disposes the FolderApi only after the awaited request completes or
            // throws, so the response is fully read before disposal.
            using (var api = new FolderApi(await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                return await api.GetReportValidationErrorsAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
            }
        }
    }
}
