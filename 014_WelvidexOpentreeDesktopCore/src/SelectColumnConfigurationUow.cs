/*
 * Marks one column configuration as selected for a view on the connected cluster's view service.
 * SelectColumnConfigurationUowInput checks the view id, the configuration summary and the
 * connection, and carries the cancellation token. Run finds the view service through the
 * connection's directory and opens a ViewApi with the connection identity and the shared
 * SSL-validation flag. It then sends the view id with the summary's Id.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop.Core
{
    public class SelectColumnConfigurationUowInput
    {
        public Guid ViewId { get; }
        public ColumnConfigurationSummaryDto ColumnConfiguration { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public SelectColumnConfigurationUowInput(Guid viewId, ColumnConfigurationSummaryDto columnConfiguration, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // Guid.Empty is treated as a missing view id and refused before any remote call.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            // Only the summary's Id is used later, but the whole summary must be non-null.
            ColumnConfiguration = columnConfiguration ?? throw new ArgumentNullException(nameof(columnConfiguration));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    class SelectColumnConfigurationUow : ISelectColumnConfigurationUow
    {
        private readonly ISelectColumnConfigurationUowAggregateService _ioc;
        private readonly SelectColumnConfigurationUowInput _input;

        public SelectColumnConfigurationUow(ISelectColumnConfigurationUowAggregateService ioc, SelectColumnConfigurationUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            using var viewApi = new ViewApi(await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // Nothing is returned. Success means only that the awaited call did not throw, and the
            // ViewApi is disposed right after it.
            await viewApi.SelectColumnConfiguration(_input.ViewId, _input.ColumnConfiguration.Id, _input.CancellationToken);
        }
    }
}
