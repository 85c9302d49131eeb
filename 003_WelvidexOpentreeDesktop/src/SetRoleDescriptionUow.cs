/*
 * Replaces a role's description. SetRoleDescriptionUowInput requires the team, the role and the
 * connection, but accepts any description. SetRoleDescriptionUow.Run resolves the account service,
 * opens a client under the connection's identity and sends the description, wrapped in an
 * UpdateRoleDescriptionRequest, to SetRoleDescription keyed by team Id and role Id.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop;

public class SetRoleDescriptionUowInput
{
    public TeamDto Team { get; }
    public RoleDto Role { get; }
    public string Description { get; }
    public IClusterModel Connection { get; }
    public CancellationToken CancellationToken { get; }

    public SetRoleDescriptionUowInput(TeamDto team, RoleDto role, string description, IClusterModel connection, CancellationToken cancellationToken)
    {
        Team = team ?? throw new ArgumentNullException(nameof(team));
        Role = role ?? throw new ArgumentNullException(nameof(role));
        // Unlike names, the description is not validated: null, empty and whitespace values are
        // all stored and passed on.
        Description = description;
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        CancellationToken = cancellationToken;
    }
}

[IocType]
internal class SetRoleDescriptionUow(ISetRoleDescriptionUowAggregateService ioc, SetRoleDescriptionUowInput input) : ISetRoleDescriptionUow
{
    private readonly ISetRoleDescriptionUowAggregateService _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
    private readonly SetRoleDescriptionUowInput _input = input ?? throw new ArgumentNullException(nameof(input));

    public async Task Run()
    {
        Uri serviceAddress = await _input.Connection.Directory().GetServiceAddress(OpentreeAccountApi.WellKnownServiceName, _input.CancellationToken);
        using OpentreeAccountApi api = new(serviceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
        // The description is wrapped in a request object here, whereas the team description call
        // takes the raw string.
        await api.SetRoleDescription(_input.Team.Id, _input.Role.Id, new UpdateRoleDescriptionRequest { Description = _input.Description }, _input.CancellationToken);
    }
}
