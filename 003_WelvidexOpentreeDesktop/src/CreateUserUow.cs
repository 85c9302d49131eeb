/*
 * Creates a user account. CreateUserUowInput holds a non-null UserDto, the cluster connection and
 * a cancellation token. CreateUserUow.Run resolves the user account service through the
 * connection's directory, sends the DTO unchanged as NewUser in a CreateUserRequest and returns
 * the service's response.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Identity;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop;

public class CreateUserUowInput
{
    public UserDto UserDto { get; }
    public IClusterModel Connection { get; }
    public CancellationToken CancellationToken { get; }

    public CreateUserUowInput(UserDto userDto, IClusterModel connection, CancellationToken cancellationToken)
    {
        UserDto = userDto ?? throw new ArgumentNullException(nameof(userDto));
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        CancellationToken = cancellationToken;
    }
}

[IocType]
internal class CreateUserUow(ICreateUserUowAggregateService ioc, CreateUserUowInput input) : ICreateUserUow
{
    private readonly ICreateUserUowAggregateService _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
    private readonly CreateUserUowInput _input = input ?? throw new ArgumentNullException(nameof(input));

    public async Task<CreateUserResponse> Run()
    {
        // This looks up UserAccountApi's well-known service name, not the OpentreeAccountApi name
        // that the team and role units use.
        var serviceAddress = await _input.Connection.Directory().GetServiceAddress(UserAccountApi.WellKnownServiceName, _input.CancellationToken);
        using var api = new UserAccountApi(serviceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
        // The client is created with the same identity and SSL flag as the other units and is
        // disposed when this call finishes.
        return await api.CreateUser(
            new CreateUserRequest { NewUser = _input.UserDto },
            _input.CancellationToken);
    }
}
