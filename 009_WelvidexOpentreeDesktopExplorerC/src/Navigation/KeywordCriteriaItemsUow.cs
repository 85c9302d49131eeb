/*
 * Fetches the criteria items for one keyword within a view. GetKeywordCriteriaItemsUowInput adds a
 * keyword id to the usual view id, connection and token, and validates all of them in its
 * constructor. GetKeywordCriteriaItemsUow then resolves the view service address in Run and opens
 * a ViewApi client with the connection identity and the SSL-validation setting. Its request
 * carries both the view id and the keyword id.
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
    public class GetKeywordCriteriaItemsUowInput
    {
        public Guid ViewId { get; }
        public long KeywordId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// The view id is checked before the keyword id. If both are invalid, the exception names
        /// viewId.
        /// </summary>
        public GetKeywordCriteriaItemsUowInput(Guid viewId, long keywordId,
            IClusterModel connection, CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;

            // Only zero is rejected. A negative id such as -5 passes this check and reaches the
            // request unchanged.
            if (keywordId == 0)
            {
                throw new ArgumentNullException(nameof(keywordId));
            }

            KeywordId = keywordId;

            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [ExcludeFromCodeCoverage]
    [IocType(typeof(IGetKeywordCriteriaItemsUow))]
    class GetKeywordCriteriaItemsUow : IGetKeywordCriteriaItemsUow
    {
        private readonly IGetKeywordCriteriaItemsUowAggregateService _ioc;
        private readonly GetKeywordCriteriaItemsUowInput _input;

        public GetKeywordCriteriaItemsUow(IGetKeywordCriteriaItemsUowAggregateService ioc, GetKeywordCriteriaItemsUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<GetKeywordCriteriaItemsResponse> Run()
        {
            var address = await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken);
            using var service = new ViewApi(address, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // Unlike the other criteria requests in this folder, this one sends KeywordId between
            // the view id and the token.
            return await service.GetKeywordCriteriaItems(_input.ViewId, _input.KeywordId, _input.CancellationToken);
        }
    }
}
