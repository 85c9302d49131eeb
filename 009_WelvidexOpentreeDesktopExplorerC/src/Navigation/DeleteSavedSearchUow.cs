/*
 * Deletes one saved search on the server. The input bundles the search's properties, the cluster
 * connection and a cancellation token, and rejects a null properties or connection when it is
 * built. Run looks up the user service's address through the connection's directory, opens a
 * UserApi with the connection's identity and the core model's SSL-validation setting, and returns
 * the ActionResult of its delete call.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Autofac.Extras.Bootstrap;

using Microsoft.AspNetCore.Mvc;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Core.Service.Application;

    public class DeleteSavedSearchUowInput
    {
        public SearchProperties Properties { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public DeleteSavedSearchUowInput(SearchProperties properties, IClusterModel connection, CancellationToken cancellationToken)
        {
            Properties = properties ?? throw new ArgumentNullException(nameof(properties));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class DeleteSavedSearchUow : IDeleteSavedSearchUow
    {
        private readonly IDeleteSavedSearchUowAggregateService _ioc;
        private readonly DeleteSavedSearchUowInput _input;

        public DeleteSavedSearchUow(IDeleteSavedSearchUowAggregateService ioc, DeleteSavedSearchUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<ActionResult> Run()
        {
            // The address is looked up on each Run, and the using block disposes the client once
            // the delete has returned or thrown.
            using (var userApi = new UserApi(await _input.Connection.Directory().GetServiceAddress(UserApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                return await userApi.DeleteSavedSearch(_input.Properties, _input.CancellationToken);
            }
        }
    }
}
