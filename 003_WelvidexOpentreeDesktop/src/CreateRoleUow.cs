/*
 * Creates a role inside a team on the account service. Run looks up the account service address
 * through the cluster connection's directory. It then opens an OpentreeAccountApi client with the
 * connection's identity and the core model's SSL-validation setting, and sends the role name with
 * an empty description.
 */
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop;

[IocType]
internal class CreateRoleUow(ICreateRoleUowAggregateService ioc, CreateRoleUowInput input) : ICreateRoleUow
{
    private readonly ICreateRoleUowAggregateService _ioc = ioc ?? throw new System.ArgumentNullException("ioc");
    private readonly CreateRoleUowInput _input = input ?? throw new System.ArgumentNullException("input");

    public async Task<CreateRoleResponse> Run()
    {
        System.Uri serviceAddress = await _input.Connection.Directory().GetServiceAddress(OpentreeAccountApi.WellKnownServiceName, _input.CancellationToken);
        using OpentreeAccountApi api = new(serviceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
        // The using declaration disposes the client once this awaited call completes or throws.
        return await api.CreateRole(
            _input.Team.Id, 
            new CreateRoleRequest
            {
                Name = _input.Name,
                Description = string.Empty
            }, 
            _input.CancellationToken);
    }
}
