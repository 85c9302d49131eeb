/*
 * Posts a report-validation-errors action for one task item to the folder service.
 * ReportValidationErrorsActionPostUowInput carries only the action, the item, the connection and a
 * cancellation token, so the post sends nothing beyond the item's instance, child and child task
 * ids. Run resolves the service address, opens a FolderApi with the connection identity and the
 * SSL-validation setting, awaits PostReportValidationErrorsAction and returns no value.
 */
using System;
using System.Threading.Tasks;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop
{
    public class ReportValidationErrorsActionPostUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        public ReportValidationErrorsActionPostUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // The token is taken by value; passing default means neither the lookup nor the post
            // can be cancelled.
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal sealed class ReportValidationErrorsActionPostUow
        : IReportValidationErrorsActionPostUow, IUnitOfWork
    {
        private readonly IReportValidationErrorsActionPostUowAggregateService _ioc;
        private readonly ReportValidationErrorsActionPostUowInput _input;

        public ReportValidationErrorsActionPostUow(IReportValidationErrorsActionPostUowAggregateService ioc, ReportValidationErrorsActionPostUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            using (var api = new FolderApi(await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Faults from the server propagate to the caller;
                // ReportValidationErrorsActionViewModel catches only the folder-name-in-use fault.
                await api.PostReportValidationErrorsAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
            }
        }
    }
}
