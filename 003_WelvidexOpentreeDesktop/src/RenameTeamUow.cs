/*
 * Renames a team on the account service. RenameTeamUowInput rejects a null, empty or whitespace
 * name before it checks the team and the connection. RenameTeamUow.Run resolves the service
 * address from the connection's directory, builds a disposable client with the connection's
 * identity and SSL setting, and calls SetTeamName with the team Id and a RenameTeamRequest.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop;

public class RenameTeamUowInput
{
    public TeamDto Team { get; }
    public string Name { get; }
    public IClusterModel Connection { get; }
    public CancellationToken CancellationToken { get; }

    public RenameTeamUowInput(TeamDto team, string name, IClusterModel connection, CancellationToken cancellationToken)
    {
        // The name is checked first, so "" together with a null team throws for name, not for
        // team.
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name));
        }

        Team = team ?? throw new ArgumentNullException(nameof(team));
        Name = name;
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        CancellationToken = cancellationToken;
    }
}

[IocType]
internal class RenameTeamUow(IRenameTeamUowAggregateService ioc, RenameTeamUowInput input) : IRenameTeamUow
{
    private readonly IRenameTeamUowAggregateService _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
    private readonly RenameTeamUowInput _input = input ?? throw new ArgumentNullException(nameof(input));

    public async Task Run()
    {
        Uri serviceAddress = await _input.Connection.Directory().GetServiceAddress(OpentreeAccountApi.WellKnownServiceName, _input.CancellationToken);
        using OpentreeAccountApi api = new(serviceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
        // The TeamDto passed in is not updated with the new name here.
        await api.SetTeamName(_input.Team.Id, new RenameTeamRequest { Name = _input.Name }, _input.CancellationToken);
    }
}
