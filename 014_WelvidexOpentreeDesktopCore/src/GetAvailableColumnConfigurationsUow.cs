/*
 * Asks the connected cluster's view service which column configurations are available for a view.
 * The input object refuses an empty view id and a null connection. It also carries the
 * cancellation token used for every remote call. Run finds the view service through the
 * connection's directory and opens a ViewApi with the connection identity and the shared
 * SSL-validation flag. It returns the service's response as received.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop.Core
{
    public class GetAvailableColumnConfigurationsUowInput
    {
        public System.Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public GetAvailableColumnConfigurationsUowInput(System.Guid viewId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // An empty Guid counts as missing, so callers must pass a real view id before any
            // network call happens.
            if (viewId == System.Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    class GetAvailableColumnConfigurationsUow : IGetAvailableColumnConfigurationsUow
    {
        private readonly IGetAvailableColumnConfigurationsUowAggregateService _ioc;
        private readonly GetAvailableColumnConfigurationsUowInput _input;

        public GetAvailableColumnConfigurationsUow(IGetAvailableColumnConfigurationsUowAggregateService ioc, GetAvailableColumnConfigurationsUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<GetAvailableColumnConfigurationsResponse> Run()
        {
            // Address lookup and request run one after the other under one token, and cancelling
            // either one ends Run with an exception.
            using var viewApi = new ViewApi(await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            return await viewApi.GetAvailableColumnConfigurations(_input.ViewId, _input.CancellationToken);
        }
    }
}
