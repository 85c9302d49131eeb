/*
 * Fetches the teams visible through a cluster connection. GetTeamsUowInput needs only the
 * connection and a cancellation token. GetTeamsUow.Run resolves the account service address, opens
 * a client with the connection's identity and SSL setting, and returns the service's
 * GetTeamsResponse, disposing the client afterwards.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop;

public class GetTeamsUowInput
{
    public IClusterModel Connection { get; }
    public CancellationToken CancellationToken { get; }

    public GetTeamsUowInput(IClusterModel connection, CancellationToken cancellationToken)
    {
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        CancellationToken = cancellationToken;
    }
}

[IocType]
internal class GetTeamsUow(IGetTeamsUowAggregateService ioc, GetTeamsUowInput input) : IGetTeamsUow
{
    private readonly IGetTeamsUowAggregateService _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
    private readonly GetTeamsUowInput _input = input ?? throw new ArgumentNullException(nameof(input));

    public async Task<GetTeamsResponse> Run()
    {
        Uri serviceAddress = await _input.Connection.Directory().GetServiceAddress(OpentreeAccountApi.WellKnownServiceName, _input.CancellationToken);
        using OpentreeAccountApi api = new(serviceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
        // The call takes no argument besides the cancellation token.
        return await api.GetTeams(_input.CancellationToken);
    }
}
