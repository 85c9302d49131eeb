/*
 * Fetches one page of a view's rows from the remote view service. Run resolves the service address
 * through the connection's directory. It builds the API client with the connection identity and
 * the core model's SSL-validation setting, then sends the offset and page size. The client is
 * disposed when the call ends, and the cancellation token is passed to both the lookup and the
 * request.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Serilog;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    /// <summary>
    /// Call WebApi GetViewContent
    /// </summary>
    [IocType]
    internal class GetViewContentUow : IGetViewContentUow
    {
        private readonly IGetViewContentUowAggregateService _ioc;
        private readonly GetViewContentUowInput _input;

        public GetViewContentUow(IGetViewContentUowAggregateService ioc, GetViewContentUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }
        
        public async Task<GetViewContentResponse> Run()
        {
            // The logged upper bound is Offset + PageSize, so offset 100 with page size 50 logs
            // "from 100 to 150".
            Log.Debug($"{this}: Requesting content for view {_input.ViewId} from {_input.Offset} to {_input.Offset + _input.PageSize}");

            using (var viewApi = new Core.Service.Application.ViewApi(await _input.Connection.Directory().GetServiceAddress(Core.Service.Application.ViewApi.WellKnownServiceName, _input.CancellationToken),
                                                                       _input.Connection.Identity(),
                                                                       _ioc.CoreModel.Service().DisableSSLValidation))
            {
                return await viewApi.GetViewContent(_input.ViewId, new GetViewContentRequest { PageOffset = _input.Offset, PageSize = _input.PageSize }, _input.CancellationToken);
            }
        }
    }   
}
