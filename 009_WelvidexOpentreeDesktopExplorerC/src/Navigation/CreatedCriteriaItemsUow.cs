/*
 * Fetches the created-criteria items of one view from the view web service as a single unit of
 * work. GetCreatedCriteriaItemsUowInput checks and holds the view id, the cluster connection and a
 * cancellation token. GetCreatedCriteriaItemsUow is registered with the container under its
 * interface and reads that input in Run. Run resolves the service address, opens a ViewApi client
 * and returns the server's response unchanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class GetCreatedCriteriaItemsUowInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// An empty Guid is rejected with ArgumentNullException, as a null connection is. Any token
        /// is accepted, including CancellationToken.None.
        /// </summary>
        public GetCreatedCriteriaItemsUowInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [ExcludeFromCodeCoverage]
    [IocType(typeof(IGetCreatedCriteriaItemsUow))]
    class GetCreatedCriteriaItemsUow : IGetCreatedCriteriaItemsUow
    {
        private readonly IGetCreatedCriteriaItemsUowAggregateService _ioc;
        private readonly GetCreatedCriteriaItemsUowInput _input;

        public GetCreatedCriteriaItemsUow(IGetCreatedCriteriaItemsUowAggregateService ioc, GetCreatedCriteriaItemsUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<GetCreatedCriteriaItemsResponse> Run()
        {
            // The address is resolved again on each Run, since this class keeps no copy of it.
            var address = await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken);
            // The using declaration disposes the client only after the awaited request below
            // completes, or when it throws.
            using var service = new ViewApi(address, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            return await service.GetCreatedCriteriaItems(_input.ViewId, _input.CancellationToken);
        }
    }
}
