/*
 * Adds one user to a role within a team on the account service. AddRoleMemberUowInput holds the
 * team, role, user id, cluster connection and cancellation token, and rejects null references up
 * front. AddRoleMemberUow takes that input plus an aggregate of services and does all its work in
 * Run.
 */
using System;
using System.Threading.Tasks;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Communication.Common;

namespace Welvidex.Opentree.Desktop
{
    public class AddRoleMemberUowInput
    {
        public Identity.TeamDto Team { get; }
        public Identity.RoleDto Role { get; }
        public long UserId { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public AddRoleMemberUowInput(Identity.TeamDto team, Identity.RoleDto role, long userId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            Team = team ?? throw new ArgumentNullException(nameof(team));
            Role = role ?? throw new ArgumentNullException(nameof(role));
            // UserId is not checked, so zero or negative ids reach the server as given.
            this.UserId = userId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class AddRoleMemberUow : IAddRoleMemberUow
    {
        private readonly IAddRoleMemberUowAggregateService _ioc;
        private readonly AddRoleMemberUowInput _input;

        public AddRoleMemberUow(IAddRoleMemberUowAggregateService ioc, AddRoleMemberUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Looks up the account service's address through the connection's directory and builds the
        /// API client with the connection's identity and the core model's SSL-validation setting.
        /// It then sends the team id, role id and user id, and the using block disposes the client
        /// whether the call finishes or throws.
        /// </summary>
        public async Task Run()
        {
            using (var api = new OpentreeAccountApi((await _input.Connection.Directory().GetServiceAddress(OpentreeAccountApi.WellKnownServiceName, _input.CancellationToken)), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                await api.AddRoleMember(_input.Team.Id, _input.Role.Id, _input.UserId, _input.CancellationToken);
            }
        }
    }
}
