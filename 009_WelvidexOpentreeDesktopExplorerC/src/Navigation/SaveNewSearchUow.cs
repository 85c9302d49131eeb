/*
 * Saves a new search for a view on the server. The input checks that the view id is not empty,
 * that the default name has non-whitespace text, and that the criteria list and connection are
 * present. Run then resolves the user service's address, opens a UserApi with the connection's
 * identity and the SSL-validation flag from the core model, and returns SaveNewSearch's response.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Core;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class SaveNewSearchUowInput
    {
        //Constructors

        public SaveNewSearchUowInput(Guid viewId, string defaultName, IList<CriteriaDto> searchCriteria, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
                throw new ArgumentNullException(nameof(viewId));
            ViewId = viewId;

            // A name of only spaces, e.g. "   ", is rejected like a null name.
            if (String.IsNullOrWhiteSpace(defaultName))
                throw new ArgumentNullException(nameof(defaultName));
            DefaultName = defaultName;

            // Only null is rejected; an empty criteria list is accepted.
            SearchCriteria = searchCriteria ?? throw new ArgumentNullException(nameof(searchCriteria));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
        
        //Properties

        public Guid ViewId { get; }

        public string DefaultName { get; }

        public IList<CriteriaDto> SearchCriteria { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }
    }

    [IocType]
    internal class SaveNewSearchUow : ISaveNewSearchUow
    {
        //Fields

        private readonly ISaveNewSearchUowAggregateService _ioc;
        private readonly SaveNewSearchUowInput _input;

        //Constructors

        public SaveNewSearchUow(ISaveNewSearchUowAggregateService ioc, SaveNewSearchUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        //Methods

        public async Task<SaveNewSearchResponse> Run()
        {
            Uri serviceAddress = await _input.Connection.Directory().GetServiceAddress(UserApi.WellKnownServiceName, _input.CancellationToken);
            using (var api = new UserApi(serviceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Awaited inside the using so the client is disposed only after the save
                // completes; the list is passed as stored, so changes made to it before Run reach
                // the call.
                return await api.SaveNewSearch(_input.ViewId, _input.DefaultName, _input.SearchCriteria, _input.CancellationToken);
            }
        }
    }
}
