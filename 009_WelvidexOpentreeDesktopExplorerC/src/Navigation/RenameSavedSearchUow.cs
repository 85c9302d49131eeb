/*
 * Renames a saved search on the server. The input bundles the search properties, the connection
 * and a cancellation token. Run resolves the user service's address through the connection's
 * directory, opens a UserApi with the connection's identity and the core model's SSL-validation
 * setting, and returns the ActionResult from RenameSavedSearch.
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
    public class RenameSavedSearchUowInput
    {
        //Constructors

        public RenameSavedSearchUowInput(SearchProperties properties, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // Properties and connection are required; the token is a struct, so it needs no check
            // and a default token is accepted.
            Properties = properties ?? throw new ArgumentNullException(nameof(properties));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }

        //Properties

        public SearchProperties Properties { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }
    }

    [IocType]
    internal class RenameSavedSearchUow : IRenameSavedSearchUow
    {
        //Fields

        private readonly IRenameSavedSearchUowAggregateService _ioc;
        private readonly RenameSavedSearchUowInput _input;

        //Constructors

        public RenameSavedSearchUow(IRenameSavedSearchUowAggregateService ioc, RenameSavedSearchUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        //Methods

        public async Task<ActionResult> Run()
        {
            // The same token cancels both the address lookup and the rename call.
            Uri serviceAddress = await _input.Connection.Directory().GetServiceAddress(UserApi.WellKnownServiceName, _input.CancellationToken);
            using (var api = new UserApi(serviceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Awaited inside the using so the client is disposed only after the rename
                // completes.
                return await api.RenameSavedSearch(_input.Properties, _input.CancellationToken);
            }
        }
    }
}
