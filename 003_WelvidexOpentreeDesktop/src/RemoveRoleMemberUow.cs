/*
 * Removes one user from a role in a team. RemoveRoleMemberUowInput gathers the team, role, user
 * Id, connection and token, and checks only the reference arguments for null.
 * RemoveRoleMemberUow.Run resolves the account service and calls RemoveRoleMember with the team
 * Id, the role Id and the user Id.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop;

public class RemoveRoleMemberUowInput
{
    public TeamDto Team { get; }
    public RoleDto Role { get; }
    /// <summary>
    /// This is a long, while Member.Id in the security primitives is an int.
    /// </summary>
    public long UserId { get; }
    public IClusterModel Connection { get; }
    public CancellationToken CancellationToken { get; }

    public RemoveRoleMemberUowInput(TeamDto team, RoleDto role, long userId, IClusterModel connection, CancellationToken cancellationToken)
    {
        Team = team ?? throw new ArgumentNullException(nameof(team));
        Role = role ?? throw new ArgumentNullException(nameof(role));
        UserId = userId;
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        CancellationToken = cancellationToken;
    }
}

[IocType]
internal class RemoveRoleMemberUow(IRemoveRoleMemberUowAggregateService ioc, RemoveRoleMemberUowInput input) : IRemoveRoleMemberUow
{
    private readonly IRemoveRoleMemberUowAggregateService _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
    private readonly RemoveRoleMemberUowInput _input = input ?? throw new ArgumentNullException(nameof(input));

    public async Task Run()
    {
        Uri serviceAddress = await _input.Connection.Directory().GetServiceAddress(OpentreeAccountApi.WellKnownServiceName, _input.CancellationToken);
        using OpentreeAccountApi api = new(serviceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
        // Keep the three identifiers in team, role, user order to match this call's parameters.
        await api.RemoveRoleMember(_input.Team.Id, _input.Role.Id, _input.UserId, _input.CancellationToken);
    }
}
