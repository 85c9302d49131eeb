/*
 * Saves changes to one column configuration of a view on the connected cluster's view service.
 * UpdateColumnConfigurationUowInput checks the view id, the configuration and the connection, and
 * carries a cancellation token. Run finds the view service through the connection's directory and
 * opens a ViewApi with the connection identity and the shared SSL-validation flag. It then sends
 * an update request addressed by the view id and the configuration's own Id.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop.Core
{
    public class UpdateColumnConfigurationUowInput
    {
        public Guid ViewId { get; }
        public ColumnConfiguration ColumnConfiguration { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public UpdateColumnConfigurationUowInput(Guid viewId, ColumnConfiguration columnConfiguration, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // Guid.Empty is refused as a view id, so the update is never sent to an empty view.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            // A null configuration is refused here because Run reads its Id and Source without any
            // check.
            ColumnConfiguration = columnConfiguration ?? throw new ArgumentNullException(nameof(columnConfiguration));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    class UpdateColumnConfigurationUow : IUpdateColumnConfigurationUow
    {
        private readonly IUpdateColumnConfigurationUowAggregateService _ioc;
        private readonly UpdateColumnConfigurationUowInput _input;

        public UpdateColumnConfigurationUow(IUpdateColumnConfigurationUowAggregateService ioc, UpdateColumnConfigurationUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            using var viewApi = new ViewApi(await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // The request carries the whole configuration, and its Source is also copied into the
            // request's own Source field. The configuration's Id, not a separate argument, picks
            // which configuration the service updates.
            var request = new UpdateColumnConfigurationRequest {Configuration = _input.ColumnConfiguration, Source = _input.ColumnConfiguration.Source};
            await viewApi.UpdateColumnConfiguration(_input.ViewId, _input.ColumnConfiguration.Id, request, _input.CancellationToken);
        }
    }
}
