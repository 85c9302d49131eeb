/*
 * Revokes a right, named by its URI string, from a role in a team. RemoveRoleRightUowInput rejects
 * a null team, role, right URI or connection. RemoveRoleRightUow.Run looks up the account service,
 * opens a client under the connection's identity and removes the right identified by team Id, role
 * Id and RightUri.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop;

public class RemoveRoleRightUowInput
{
    public TeamDto Team { get; }
    public RoleDto Role { get; }
    /// <summary>
    /// Only null is rejected; an empty string is accepted and passed on as is.
    /// </summary>
    public string RightUri { get; }
    public IClusterModel Connection { get; }
    public CancellationToken CancellationToken { get; }

    public RemoveRoleRightUowInput(TeamDto team, RoleDto role, string rightUri, IClusterModel connection, CancellationToken cancellationToken)
    {
        // The exceptions for team, role and rightUri are named after the properties (Team, Role,
        // RightUri) rather than the parameters.
        Team = team ?? throw new ArgumentNullException(nameof(Team));
        Role = role ?? throw new ArgumentNullException(nameof(Role));
        RightUri = rightUri ?? throw new ArgumentNullException(nameof(RightUri));
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        CancellationToken = cancellationToken;
    }
}

[IocType]
internal class RemoveRoleRightUow(IRemoveRoleRightUowAggregateService ioc, RemoveRoleRightUowInput input) : IRemoveRoleRightUow
{
    private readonly IRemoveRoleRightUowAggregateService _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
    private readonly RemoveRoleRightUowInput _input = input ?? throw new ArgumentNullException(nameof(input));

    public async Task Run()
    {
        Uri serviceAddress = await _input.Connection.Directory().GetServiceAddress(OpentreeAccountApi.WellKnownServiceName, _input.CancellationToken);
        using OpentreeAccountApi api = new(serviceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
        // The right is passed as its raw string, with no parsing into a Uri.
        await api.RemoveRoleRight(_input.Team.Id, _input.Role.Id, _input.RightUri, _input.CancellationToken);
    }
}
