/*
 * Fetches every column definition of one view from the connected cluster's view service.
 * GetAllColumnDefinitionsUowInput checks and holds the view id, the connection and a cancellation
 * token. The unit of work finds the view service through the connection's directory, opens a
 * ViewApi with the connection's identity and the shared SSL-validation flag, and returns the
 * response unchanged.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop.Core
{
    public class GetAllColumnDefinitionsUowInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public GetAllColumnDefinitionsUowInput(Guid viewId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // Guid.Empty is refused here, so Run never sends an empty view id to the service.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(ViewId));
            }

            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    class GetAllColumnDefinitionsUow : IGetAllColumnDefinitionsUow
    {
        private readonly IGetAllColumnDefinitionsUowAggregateService _ioc;
        private readonly GetAllColumnDefinitionsUowInput _input;

        public GetAllColumnDefinitionsUow(IGetAllColumnDefinitionsUowAggregateService ioc, GetAllColumnDefinitionsUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<GetAllColumnDefinitionsResponse> Run()
        {
            // The same token cancels both the service address lookup and the column-definition
            // request. The ViewApi is disposed once the response has been awaited.
            using var viewApi = new ViewApi(await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            return await viewApi.GetAllColumnDefinitions(_input.ViewId, _input.CancellationToken);
        }
    }
}
