/*
 * Requests the search criteria a view offers from the view web service.
 * GetAvailableSearchCriteriaUow takes its view id, connection and token from an input object. In
 * Run it looks up the view service address, creates a ViewApi client from the connection identity
 * and the SSL-validation setting, and awaits the request. It disposes the client before the result
 * reaches the caller.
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
    [ExcludeFromCodeCoverage]
    [IocType(typeof(IGetAvailableSearchCriteriaUow))]
    class GetAvailableSearchCriteriaUow : IGetAvailableSearchCriteriaUow
    {
        private readonly IGetAvailableSearchCriteriaUowAggregateService _ioc;
        private readonly GetAvailableSearchCriteriaUowInput _input;

        /// <summary>
        /// Both dependencies must be non-null, and the constructor does nothing else.
        /// </summary>
        public GetAvailableSearchCriteriaUow(IGetAvailableSearchCriteriaUowAggregateService ioc, GetAvailableSearchCriteriaUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<GetAvailableSearchCriteriaResponse> Run()
        {
            var address = await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken);
            using var service = new ViewApi(address, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            return await service.GetAvailableSearchCriteria(_input.ViewId, _input.CancellationToken);
        }
    }
}
