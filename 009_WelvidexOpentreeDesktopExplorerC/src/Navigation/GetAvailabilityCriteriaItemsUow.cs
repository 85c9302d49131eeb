/*
 * Carries the view id, cluster connection and cancellation token for one request, then runs that
 * request. The unit of work looks up the view service address in the connection's directory and
 * opens a ViewApi client with the connection's identity and the core SSL-validation setting. It
 * returns the availability criteria items for the view.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class GetAvailabilityCriteriaItemsUowInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public GetAvailabilityCriteriaItemsUowInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty view id is rejected with ArgumentNullException, the same exception a null
            // connection raises.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetAvailabilityCriteriaItemsUow : IGetAvailabilityCriteriaItemsUow, IUnitOfWork<GetAvailabilityCriteriaItemsResponse>
    {
        private readonly IGetAvailabilityCriteriaItemsUowAggregateService _ioc;
        private readonly GetAvailabilityCriteriaItemsUowInput _input;

        public GetAvailabilityCriteriaItemsUow(IGetAvailabilityCriteriaItemsUowAggregateService ioc, GetAvailabilityCriteriaItemsUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<GetAvailabilityCriteriaItemsResponse> Run()
        {
            // The same token cancels both the address lookup and the query, and the client is
            // disposed only after the query's result has been awaited.
            using (var client = new ViewApi(await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                return await client.GetAvailabilityCriteriaItems(_input.ViewId, _input.CancellationToken);
            }
        }
    }
}
