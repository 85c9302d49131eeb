/*
 * Creates a team on the account service. CreateTeamUowInput checks and carries the team name, the
 * cluster connection and a cancellation token. CreateTeamUow resolves the account service address,
 * builds a disposable client and posts a CreateTeamRequest whose description starts empty.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop;

public class CreateTeamUowInput
{
    public string Name { get; }
    public IClusterModel Connection { get; }
    public CancellationToken CancellationToken { get; }

    public CreateTeamUowInput(string name, IClusterModel connection, CancellationToken cancellationToken)
    {
        // Null, empty and whitespace-only names are all rejected with ArgumentNullException, so a
        // name of "  " fails here rather than at the service.
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name));
        }

        Name = name;
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        CancellationToken = cancellationToken;
    }
}

[IocType]
internal class CreateTeamUow(ICreateTeamUowAggregateService ioc, CreateTeamUowInput input) : ICreateTeamUow
{
    private readonly ICreateTeamUowAggregateService _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
    private readonly CreateTeamUowInput _input = input ?? throw new ArgumentNullException(nameof(input));

    public async Task<CreateTeamResponse> Run()
    {
        // The same token cancels both the address lookup and the create call.
        Uri serviceAddress = await _input.Connection.Directory().GetServiceAddress(OpentreeAccountApi.WellKnownServiceName, _input.CancellationToken);
        using OpentreeAccountApi api = new(serviceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
        return await api.CreateTeam(
            new CreateTeamRequest
            {
                Name = _input.Name,
                Description = string.Empty
            },
            _input.CancellationToken);
    }
}
