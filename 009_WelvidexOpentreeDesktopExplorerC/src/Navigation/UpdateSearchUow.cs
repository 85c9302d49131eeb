/*
 * Replaces the criteria of an existing saved search. UpdateSearchUowInput requires a non-empty
 * search id, a criteria list and a connection. Run resolves the user service's address through the
 * connection's directory, opens a UserApi with the connection's identity and the core model's
 * SSL-validation flag, and returns the ActionResult of UpdateSavedSearch.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Core;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Microsoft.AspNetCore.Mvc;
using Serilog;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class UpdateSearchUowInput
    {
        //Constructors

        public UpdateSearchUowInput(Guid searchId, IList<CriteriaDto> searchCriteria, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // Guid.Empty is treated as a missing id and rejected with ArgumentNullException.
            if (searchId == Guid.Empty)
                throw new ArgumentNullException(nameof(searchId));
            SearchId = searchId;
            // An empty list is accepted; only null is refused.
            SearchCriteria = searchCriteria ?? throw new ArgumentNullException(nameof(searchCriteria));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
        
        //Properties

        public Guid SearchId { get; }

        public IList<CriteriaDto> SearchCriteria { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }
    }

    [IocType]
    internal class UpdateSearchUow : IUpdateSearchUow
    {
        //Fields

        private readonly IUpdateSearchUowAggregateService _ioc;
        private readonly UpdateSearchUowInput _input;

        //Constructors

        public UpdateSearchUow(IUpdateSearchUowAggregateService ioc, UpdateSearchUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        //Methods

        public async Task<ActionResult> Run()
        {
            // One token governs both the address lookup and the update call.
            Uri serviceAddress = await _input.Connection.Directory().GetServiceAddress(UserApi.WellKnownServiceName, _input.CancellationToken);
            using (var api = new UserApi(serviceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Awaited inside the using so the UserApi lives until the update finishes; the
                // stored list is sent as it is when Run is called.
                return await api.UpdateSavedSearch(_input.SearchId, _input.SearchCriteria, _input.CancellationToken);
            }
        }
    }
}
