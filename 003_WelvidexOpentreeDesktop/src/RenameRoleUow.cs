/*
 * Renames a role within a team. RenameRoleUowInput checks the new name before the team, role and
 * connection, so a blank name is reported even when other arguments are also null.
 * RenameRoleUow.Run resolves the account service, opens a client and sends the name in a
 * RenameRoleRequest through SetRoleName.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop;

public class RenameRoleUowInput
{
    public TeamDto Team { get; }
    public RoleDto Role { get; }
    public string Name { get; }
    public IClusterModel Connection { get; }
    public CancellationToken CancellationToken { get; }

    public RenameRoleUowInput(TeamDto team, RoleDto role, string name, IClusterModel connection, CancellationToken cancellationToken)
    {
        // Whitespace-only names such as " " throw ArgumentNullException, the same type that is
        // used for null.
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name));
        }

        Team = team ?? throw new ArgumentNullException(nameof(team));
        Role = role ?? throw new ArgumentNullException(nameof(role));
        Name = name;
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        CancellationToken = cancellationToken;
    }
}

[IocType]
internal class RenameRoleUow(IRenameRoleUowAggregateService ioc, RenameRoleUowInput input) : IRenameRoleUow
{
    private readonly IRenameRoleUowAggregateService _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
    private readonly RenameRoleUowInput _input = input ?? throw new ArgumentNullException(nameof(input));

    public async Task Run()
    {
        Uri serviceAddress = await _input.Connection.Directory().GetServiceAddress(OpentreeAccountApi.WellKnownServiceName, _input.CancellationToken);
        using OpentreeAccountApi api = new(serviceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
        // The role is identified by the team Id and the role Id together, and only the new name
        // goes into the request object.
        await api.SetRoleName(_input.Team.Id, _input.Role.Id, new RenameRoleRequest { Name = _input.Name }, _input.CancellationToken);
    }
}
