/*
 * Runs a saved search within a view. RunSavedSearchUowInput requires non-empty view and search ids
 * and a connection. Run looks up the view service through the connection's directory, opens a
 * ViewApi with the connection's identity and the core model's SSL-validation flag, and returns
 * RunSavedSearch's response for the two ids.
 */
using System;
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
    public class RunSavedSearchUowInput
    {
        //Constructors

        public RunSavedSearchUowInput(Guid viewId, Guid searchId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {            
            // An empty Guid counts as missing and is reported with ArgumentNullException, the same
            // type used for null references.
            if (viewId == Guid.Empty)
                throw new ArgumentNullException(nameof(viewId));
            ViewId = viewId;
            if (searchId == Guid.Empty)
                throw new ArgumentNullException(nameof(searchId));
            SearchId = searchId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
        
        //Properties

        public Guid ViewId { get; }

        public Guid SearchId { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }
    }

    [IocType]
    internal class RunSavedSearchUow : IRunSavedSearchUow
    {
        //Fields

        private readonly IRunSavedSearchUowAggregateService _ioc;
        private readonly RunSavedSearchUowInput _input;

        //Constructors

        public RunSavedSearchUow(IRunSavedSearchUowAggregateService ioc, RunSavedSearchUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        //Methods

        public async Task<RunSavedSearchResponse> Run()
        {
            // The address lookup and the search share the input's token, so cancelling it stops
            // whichever step is running.
            Uri serviceAddress = await _input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, _input.CancellationToken);
            using (var viewApi = new ViewApi(serviceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Awaited inside the using so the ViewApi is disposed only after the response
                // arrives.
                return await viewApi.RunSavedSearch(_input.ViewId, _input.SearchId, _input.CancellationToken);
            }
        }
    }
}
