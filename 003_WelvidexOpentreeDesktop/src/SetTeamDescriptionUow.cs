/*
 * Replaces a team's description. SetTeamDescriptionInput carries the team, the description, the
 * connection and a token, and rejects only a null team or connection. SetTeamDescription resolves
 * the account service through the connection's directory, opens a disposable client and passes the
 * description string, with the team Id, directly to the API call.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop;

public class SetTeamDescriptionInput
{
    public TeamDto Team { get; }
    public string Description { get; }
    public IClusterModel Connection { get; }
    public CancellationToken CancellationToken { get; }

    public SetTeamDescriptionInput(TeamDto team, string description, IClusterModel connection, CancellationToken cancellationToken)
    {
        Team = team ?? throw new ArgumentNullException(nameof(team));
        // The description is stored without checks, so null or empty values are passed to the API
        // call unchanged.
        Description = description;
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        CancellationToken = cancellationToken;
    }
}

[IocType]
internal class SetTeamDescription(ISetTeamDescriptionUowAggregateService ioc, SetTeamDescriptionInput input) : ISetTeamDescriptionUow
{
    private readonly ISetTeamDescriptionUowAggregateService _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
    private readonly SetTeamDescriptionInput _input = input ?? throw new ArgumentNullException(nameof(input));

    public async Task Run()
    {
        Uri serviceAddress = await _input.Connection.Directory().GetServiceAddress(OpentreeAccountApi.WellKnownServiceName, _input.CancellationToken);
        using OpentreeAccountApi api = new(serviceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
        // Only the team Id and the description string are sent; other TeamDto fields are not read.
        await api.SetTeamDescription(_input.Team.Id, _input.Description, _input.CancellationToken);
    }
}
