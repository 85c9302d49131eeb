/*
 * Fetches the current user's saved searches from the server. The input holds only a connection,
 * which must not be null, and a cancellation token. Run resolves the user service address through
 * the connection's directory, builds a UserApi with the connection's identity and the core
 * SSL-validation setting, awaits GetSavedSearches and returns its response.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Core.Service.Application;

    public class GetSavedSearchesUowInput
    {
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public GetSavedSearchesUowInput(IClusterModel connection, CancellationToken cancellationToken)
        {
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetSavedSearchesUow : IGetSavedSearchesUow
    {
        private readonly IGetSavedSearchesUowAggregateService _ioc;
        private readonly GetSavedSearchesUowInput _input;

        public GetSavedSearchesUow(IGetSavedSearchesUowAggregateService ioc, GetSavedSearchesUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<GetSavedSearchesResponse> Run()
        {
            // The client is created for each call and disposed after the response is awaited, so
            // nothing is held between runs.
            using (var viewApi = new UserApi(await _input.Connection.Directory().GetServiceAddress(UserApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                return await viewApi.GetSavedSearches(_input.CancellationToken);
            }
        }
    }
}
