/*
 * Fetches the search folders for a connection. Run asks the connection's directory for the address
 * of the search-folder service, opens a SearchFolderApi there with the connection's identity and
 * the SSL-validation setting from the core model, and returns its response.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Core;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType]
    internal class GetSearchFoldersUow : IGetSearchFoldersUow
    {
        //Fields

        private readonly IGetSearchFoldersUowAggregateService _ioc;
        private readonly GetSearchFoldersUowInput _input;

        //Constructors

        public GetSearchFoldersUow(IGetSearchFoldersUowAggregateService ioc, GetSearchFoldersUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        //Methods

        public async Task<GetSearchFoldersResponse> Run()
        {
            Uri serviceAddress = await _input.Connection.Directory().GetServiceAddress(SearchFolderApi.WellKnownServiceName, _input.CancellationToken);
            using (var viewApi = new SearchFolderApi(serviceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Awaiting inside the using keeps the client alive until the call has finished;
                // returning the task unawaited would dispose it while the request is still
                // running.
                return await viewApi.GetSearchFolders(_input.CancellationToken);
            }
        }
    }
}
