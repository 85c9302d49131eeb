/*
 * Grants a right, named by a URI string, to a role in a team on the account service.
 * AddRoleRightUowInput validates and holds the arguments. AddRoleRightUow.Run resolves the service
 * address, opens an API client and sends the request.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Communication.Common;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Identity;
using System;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class AddRoleRightUowInput
    {
        public Identity.TeamDto Team { get; }
        public Identity.RoleDto Role { get; }
        public string RightUri { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public AddRoleRightUowInput(Identity.TeamDto team, Identity.RoleDto role, string rightUri, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // A null, empty or whitespace-only URI is rejected, and all three cases are reported
            // as ArgumentNullException; this check runs before the team and role checks, so it is
            // the one thrown when several arguments are bad.
            if (string.IsNullOrWhiteSpace(rightUri))
            {
                throw new ArgumentNullException(nameof(rightUri));
            }

            Team = team ?? throw new ArgumentNullException(nameof(team));
            Role = role ?? throw new ArgumentNullException(nameof(role));
            RightUri = rightUri;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class AddRoleRightUow : IAddRoleRightUow
    {
        private readonly IAddRoleRightUowAggregateService _ioc;
        private readonly AddRoleRightUowInput _input;

        public AddRoleRightUow(IAddRoleRightUowAggregateService ioc, AddRoleRightUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// The address lookup and the request share the input's cancellation token, and the using
        /// block disposes the client on success, failure or cancellation.
        /// </summary>
        public async Task Run()
        {
            using (var api = new OpentreeAccountApi((await _input.Connection.Directory().GetServiceAddress(OpentreeAccountApi.WellKnownServiceName, _input.CancellationToken)), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // The right travels in the request body as an AddRoleRightRequest, while the team
                // and role ids go as separate arguments.
                await api.AddRoleRight(_input.Team.Id, _input.Role.Id, new AddRoleRightRequest
                {
                    RightUri = _input.RightUri
                }, _input.CancellationToken);
            }
        }
    }
}
