/*
 * Lists the views known to the connected cluster's view service. GetViewsUowInput needs only a
 * non-null connection and a cancellation token. Run finds the view service address through the
 * connection's directory, opens a ViewApi with the connection's identity and the shared
 * SSL-validation flag, and returns the GetViewsResponse.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop.Core
{
    public class GetViewsUowInput
    {
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public GetViewsUowInput(IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // A null connection is refused at construction, so Run can dereference it without a
            // check.
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    class GetViewsUow : IGetViewsUow
    {
        private readonly IGetViewsUowAggregateService _ioc;
        private readonly GetViewsUowInput _input;

        public GetViewsUow(IGetViewsUowAggregateService ioc, GetViewsUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<GetViewsResponse> Run()
        {
            using var viewApi = new ViewApi(await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // Every call passes true as the first argument, so callers cannot change that option
            // through this unit of work.
            return await viewApi.GetViews(true, _input.CancellationToken);
        }
    }
}
