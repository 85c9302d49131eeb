/*
 * Deletes one column configuration from a view on the connected cluster's view service. Run finds
 * the view service address through the connection's directory and builds a ViewApi with the
 * connection's identity and the shared SSL-validation flag. It then sends the view id and the Id
 * of the input's column configuration. Nothing is returned, so a failure shows up only as an
 * exception from the awaited call.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop.Core
{
    [IocType]
    class DeleteColumnConfigurationUow : IDeleteColumnConfigurationUow
    {
        private readonly IDeleteColumnConfigurationUowAggregateService _ioc;
        private readonly DeleteColumnConfigurationUowInput _input;

        public DeleteColumnConfigurationUow(IDeleteColumnConfigurationUowAggregateService ioc, DeleteColumnConfigurationUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            using var viewApi = new ViewApi(await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            await viewApi.DeleteColumnConfiguration(_input.ViewId, _input.ColumnConfiguration.Id, _input.CancellationToken);
        }
    }
}
