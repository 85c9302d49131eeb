/*
 * Deletes a team by its Id on the account service. DeleteTeamUowInput carries the team DTO, the
 * connection and a token, and rejects a null team or connection. DeleteTeamUow.Run looks up the
 * service in the directory, builds a client with the caller's identity and the core model's SSL
 * setting, then calls the delete.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop;

public class DeleteTeamUowInput
{
    public TeamDto Team { get; }
    public IClusterModel Connection { get; }
    public CancellationToken CancellationToken { get; }

    public DeleteTeamUowInput(TeamDto team, IClusterModel connection, CancellationToken cancellationToken)
    {
        Team = team ?? throw new ArgumentNullException(nameof(team));
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        CancellationToken = cancellationToken;
    }
}

[IocType]
internal class DeleteTeamUow(IDeleteTeamUowAggregateService ioc, DeleteTeamUowInput input) : IDeleteTeamUow
{
    private readonly IDeleteTeamUowAggregateService _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
    private readonly DeleteTeamUowInput _input = input ?? throw new ArgumentNullException(nameof(input));

    public async Task Run()
    {
        Uri serviceAddress = await _input.Connection.Directory().GetServiceAddress(OpentreeAccountApi.WellKnownServiceName, _input.CancellationToken);
        using OpentreeAccountApi api = new(serviceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
        // Only Team.Id reaches the API call; the rest of the TeamDto is not read.
        await api.DeleteTeam(_input.Team.Id, _input.CancellationToken);
    }
}
