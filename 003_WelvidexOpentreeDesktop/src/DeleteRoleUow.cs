/*
 * Deletes one role from a team. DeleteRoleUowInput requires both the team and the role, because
 * the delete call takes the team Id and the role Id together. DeleteRoleUow.Run resolves the
 * account service, opens a client for the connection's identity and issues the delete, returning
 * no value.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop;

public class DeleteRoleUowInput
{
    public RoleDto Role { get; }
    public TeamDto Team { get; }
    public IClusterModel Connection { get; }
    public CancellationToken CancellationToken { get; }

    /// <summary>
    /// Team comes first in the parameter list although Role is declared first, so callers must pass
    /// the team, then the role.
    /// </summary>
    public DeleteRoleUowInput(TeamDto team, RoleDto role, IClusterModel connection, CancellationToken cancellationToken)
    {
        Team = team ?? throw new ArgumentNullException(nameof(team));
        Role = role ?? throw new ArgumentNullException(nameof(role));
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        CancellationToken = cancellationToken;
    }
}

[IocType]
internal class DeleteRoleUow(IDeleteRoleUowAggregateService ioc, DeleteRoleUowInput input) : IDeleteRoleUow
{
    private readonly IDeleteRoleUowAggregateService _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
    private readonly DeleteRoleUowInput _input = input ?? throw new ArgumentNullException(nameof(input));

    public async Task Run()
    {
        Uri serviceAddress = await _input.Connection.Directory().GetServiceAddress(OpentreeAccountApi.WellKnownServiceName, _input.CancellationToken);
        using OpentreeAccountApi api = new(serviceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
        // Only the Id of each DTO is sent; the other DTO fields are not read here.
        await api.DeleteRole(_input.Team.Id, _input.Role.Id, _input.CancellationToken);
    }
}
