/*
 * Sends a create-view request for a path to the view service of the connected cluster.
 * CreateViewUowInput carries the path, the cluster connection and a cancellation token.
 * CreateViewUow.Run finds the view service address through the connection's directory and opens a
 * ViewApi with the connection's identity and the shared SSL-validation flag. It then returns the
 * service's CreateViewResponse.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop.Core
{
    public class CreateViewUowInput
    {
        public string Path { get; }

        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public CreateViewUowInput(string path, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // Path is stored without any check, so a null or empty path is sent as is in the
            // request.
            Path = path;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    class CreateViewUow : ICreateViewUow
    {
        private readonly ICreateViewUowAggregateService _ioc;
        private readonly CreateViewUowInput _input;

        public CreateViewUow(ICreateViewUowAggregateService ioc, CreateViewUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<Application.CreateViewResponse> Run()
        {
            // The using declaration disposes the ViewApi only after the awaited CreateView call
            // has finished, at the end of Run.
            using var viewApi = new ViewApi(await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            var request = new Application.CreateViewRequest {Path = _input.Path};
            return await viewApi.CreateView(request, _input.CancellationToken);
        }
    }
}
