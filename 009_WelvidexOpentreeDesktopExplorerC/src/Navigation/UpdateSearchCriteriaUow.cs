/*
 * Sends a view's user-edited search criteria to the view web service. UpdateSearchCriteriaUowInput
 * holds the criteria list, the view id, the connection and a token, and rejects a null list, an
 * empty view id or a null connection. UpdateSearchCriteriaUow, run through the container, resolves
 * the service address and opens a ViewApi client with the connection identity and the
 * SSL-validation setting. It then posts an UpdateSearchCriteriaRequest built from the list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Used to execute user edited search criteria database request.
    /// </summary>
    public class UpdateSearchCriteriaUowInput
    {
        public Guid ViewId { get; }
        public IList<CriteriaDto> SearchCriteria { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// The view id is checked first, then the list, then the connection. An empty list is
        /// accepted, because only null is rejected.
        /// </summary>
        public UpdateSearchCriteriaUowInput(IList<CriteriaDto> searchCriteria, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
            // The caller's list is stored by reference, so changes made to it before Run are
            // included in the request.
            SearchCriteria = searchCriteria ?? throw new ArgumentNullException(nameof(searchCriteria));
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }

    }

    [ExcludeFromCodeCoverage]
    [IocType(typeof(IUpdateSearchCriteriaUow))]
    class UpdateSearchCriteriaUow : IUpdateSearchCriteriaUow
    {
        private readonly IUpdateSearchCriteriaUowAggregateService _ioc;
        private readonly UpdateSearchCriteriaUowInput _input;

        public UpdateSearchCriteriaUow(IUpdateSearchCriteriaUowAggregateService ioc, UpdateSearchCriteriaUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<UpdateSearchCriteriaResponse> Run()
        {
            var address = await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken);
            using var service = new ViewApi(address, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // ToList copies the criteria into a new List when Run builds the request. Changes made
            // to the caller's list after that point don't reach the server.
            return await service.UpdateSearchCriteria(
                _input.ViewId,
                new UpdateSearchCriteriaRequest { SearchCriteria = _input.SearchCriteria.ToList() },
                _input.CancellationToken);
        }
    }
}
