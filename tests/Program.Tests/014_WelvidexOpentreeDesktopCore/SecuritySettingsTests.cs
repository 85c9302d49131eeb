using System;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Welvidex.Opentree;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Desktop.Core.Service.Identity;
using Xunit;

namespace Program.Tests.DesktopCore
{
    // Alone, as the desktop core's tests write the same application settings file.
    [CollectionDefinition(nameof(SecuritySettingsTests), DisableParallelization = true)]
    public class SecuritySettingsCollection
    {
    }

    // The settings and security pages end at these clients: teams, roles and rights on the identity
    // service, stages and workflows on the application service, the password on the user accounts.
    [Collection(nameof(SecuritySettingsTests))]
    public class SecuritySettingsTests
    {
        [Fact]
        public async Task SecuritySettings_ReachTheirRoutes_WithTheRightUriInOneSegment()
        {
            using var services = new OpentreeServices();
            using var container = OpentreeServices.Container();
            await container.Resolve<Func<ConnectToServiceUowInput, IConnectToServiceUow>>()(new ConnectToServiceUowInput(services.Address, default)).Run();
            var connection = container.Resolve<INetworkDomain>().Connection;
            connection.AddElement(await container.Resolve<Func<AuthenticateUowInput, IAuhenticateUow>>()(new AuthenticateUowInput(
                container.Resolve<IApplicationInfo>().SessionId, new UsernameCredentials("anna", "right"), connection, default)).Run());
            var identity = await connection.Directory().GetServiceAddress(OpentreeAccountApi.WellKnownServiceName, default);
            var application = await connection.Directory().GetServiceAddress(StageApi.WellKnownServiceName, default);
            Guid team = Guid.NewGuid(), role = Guid.NewGuid(), workflow = Guid.NewGuid();

            using (var accounts = new OpentreeAccountApi(identity, connection.Identity(), false))
            {
                await accounts.AddRoleMember(team, role, 9, default);
                await accounts.RemoveRoleRight(team, role, "a/b", default);
                // Its Base64 form, "ZG9jdW1lbnRzL2VkaXQ/", ends with a slash.
                await accounts.RemoveRoleRight(team, role, "documents/edit?", default);
            }
            using (var users = new UserAccountApi(identity, connection.Identity(), false))
            {
                await users.ChangePassword("old", "new", default);
            }
            using (var stages = new StageApi(application, connection.Identity(), false))
            {
                await stages.GetStages(1, default);
            }
            using (var workflows = new WorkflowApi(application, connection.Identity(), false))
            {
                await workflows.GetWorkflows(1, default);
            }

            var calls = services.Calls.ToArray();
            Assert.Equal(
                new[]
                {
                    ("PUT", $"/Identity/Secured/opentreeAccount/teams/{team}/roles/{role}/members"),
                    ("DELETE", $"/Identity/Secured/opentreeAccount/teams/{team}/roles/{role}/rights/YS9i"),
                    ("DELETE", $"/Identity/Secured/opentreeAccount/teams/{team}/roles/{role}/rights/ZG9jdW1lbnRzL2VkaXQ%2F"),
                    ("POST", "/Identity/Secured/useraccounts/changepassword"),
                    ("GET", "/application/secured/contexts/1/stages"),
                    ("GET", "/application/secured/contexts/1/workflows")
                },
                calls.Select(c => (c.Method, c.Path)));
            Assert.Contains("\"UserId\":9", calls[0].Body);
            Assert.Contains("\"NewPassword\":\"new\"", calls[3].Body);
        }
    }
}
