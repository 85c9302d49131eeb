using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Autofac;
using Autofac.Extras.Bootstrap;
using Serilog.Events;
using Welvidex.Opentree;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Core;
using Welvidex.Opentree.Desktop;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Desktop.Core.Service.Identity;
using Welvidex.Opentree.WebApi;
using Xunit;

namespace Program.Tests.DesktopCore
{
    // The desktop core's jobs through the program's own container, against the services on 127.0.0.1.
    public class DesktopCoreTests
    {
        // The connect page's own way: the unit of work runs Owned, in a child scope; the root reads the connection.
        [IocAggregateService]
        public interface IConnectPage
        {
            Func<ConnectToServiceUowInput, Owned<IConnectToServiceUow>> ConnectToServiceUow { get; }
        }

        private static async Task<IClusterModel> Connect(IContainer container, Uri address)
        {
            await container.Resolve<IConnectPage>().ConnectToServiceUow(new ConnectToServiceUowInput(address, default)).Run();
            return container.Resolve<INetworkDomain>().Connection;
        }

        private static Task<IClusterIdentityElement> SignIn(IContainer container, IClusterModel connection, string password) =>
            container.Resolve<Func<AuthenticateUowInput, IAuhenticateUow>>()(new AuthenticateUowInput(
                container.Resolve<IApplicationInfo>().SessionId, new UsernameCredentials("anna", password), connection, default)).Run();

        [Fact]
        public async Task Connect_SetsUpTheClusterWhenItsServicesAnswer_AndRefusesAnAddressThatDoesNot()
        {
            using var services = new OpentreeServices();
            using var container = OpentreeServices.Container();

            var connection = await Connect(container, services.Address);

            Assert.Equal(services.Address.AbsoluteUri, connection.Directory().ClusterRootAddress);
            Assert.False(container.Resolve<ICoreModel>().Service().DisableSSLValidation);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var closed = new Uri($"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/");
            probe.Stop();
            await Assert.ThrowsAsync<CannotConnectException>(() => Connect(container, closed));
            Assert.Same(connection, container.Resolve<INetworkDomain>().Connection);
        }

        [Fact]
        public async Task SignIn_WithUserNameAndPassword_GivesTheUsersIdentity_AndARefusedPasswordFails()
        {
            using var services = new OpentreeServices();
            using var container = OpentreeServices.Container();
            var connection = await Connect(container, services.Address);

            var identity = await SignIn(container, connection, "right");

            Assert.Equal((OpentreeServices.PasswordToken, "r1", "anna", 5), (identity.Token, identity.RefreshToken, identity.Identity.Username, identity.Identity.UserId));
            await Assert.ThrowsAsync<AuthenticationFailedException>(() => SignIn(container, connection, "wrong"));
        }

        [Fact]
        public async Task RefreshToken_SignsInFromAStoredToken_AndRenewsASignedInUser()
        {
            using var services = new OpentreeServices();
            using var container = OpentreeServices.Container();
            var connection = await Connect(container, services.Address);
            var fromStored = container.Resolve<Func<AuthenticateFromRefreshTokenUowInput, IAuthenticateFromRefreshTokenUow>>();

            var stored = await fromStored(new AuthenticateFromRefreshTokenUowInput(Guid.NewGuid(), "r1", connection, default)).Run();
            var signedIn = await SignIn(container, connection, "right");
            await signedIn.Refresh(false);

            Assert.Equal((OpentreeServices.RefreshedToken, "r2"), (stored.Token, stored.RefreshToken));
            Assert.Equal((OpentreeServices.RefreshedToken, "r2", 6), (signedIn.Token, signedIn.RefreshToken, signedIn.Identity.UserId));
            await Assert.ThrowsAsync<AuthenticationFailedException>(() => fromStored(new AuthenticateFromRefreshTokenUowInput(Guid.NewGuid(), "r9", connection, default)).Run());
        }

        [Fact]
        public async Task ApiClients_SendTheRouteAndBodyTheyBuild_WithTheSignedInUsersToken()
        {
            using var services = new OpentreeServices();
            using var container = OpentreeServices.Container();
            var connection = await Connect(container, services.Address);
            connection.AddElement(await SignIn(container, connection, "right"));
            var application = (await connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, default)).ToString();
            var task = Guid.NewGuid();

            await container.Resolve<Func<AddFavouritesUowInput, IAddFavouritesUow>>()(new AddFavouritesUowInput(
                new UserFavouriteDto { Type = UserFavouriteTypeDto.Folder, InstanceId = 3, ObjectId = 4 }, connection, default)).Run();
            using (var folders = new FolderApi(application, connection.Identity(), false))
            {
                await folders.EditFolderAction(3, 4, task, "Plans", "", 1, 2, "P", "R", true, false, false, false, default);
            }
            using (var documents = new DocumentsApi(application, connection.Identity(), false))
            {
                await documents.PostReviewDocumentAction(3, 7, task, true, "", "Looks right", default);
            }
            using (var users = new UserAccountApi(await connection.Directory().GetServiceAddress(UserAccountApi.WellKnownServiceName, default), connection.Identity(), false))
            {
                await users.GetUsers(default);
            }

            var calls = services.Calls.ToArray();
            Assert.All(calls, c => Assert.Equal("Bearer " + OpentreeServices.PasswordToken, c.Authorization));
            Assert.Equal(
                new[]
                {
                    ("POST", "/application/secured/user/favourites"),
                    ("POST", $"/application/secured/instances/3/folders/4/tasks/{task}/EditFolder"),
                    ("POST", $"/application/secured/instances/3/documents/7/tasks/{task}/reviewDocument"),
                    ("GET", "/Identity/Secured/UserAccounts")
                },
                calls.Select(c => (c.Method, c.Path)));
            Assert.Contains("\"InstanceId\":3", calls[0].Body);
            Assert.Contains("\"IsFavourite\":true", calls[0].Body);
            Assert.Contains("\"Name\":\"Plans\"", calls[1].Body);
            Assert.Contains("\"Comment\":\"Looks right\"", calls[2].Body);
        }

        [Fact]
        public void LogLevel_TheSavedOrRegistryValueReadsAsSerilogsLevel_AndAnUnknownNameFallsBack()
        {
            // App reads the saved level and the registry's value this way before applying them.
            Assert.Equal(LogEventLevel.Warning, new ApplicationSettings().LogLevel.Parse(true, LogEventLevel.Warning));
            Assert.Equal(LogEventLevel.Debug, ((object)"Debug").Parse(true, LogEventLevel.Warning));
            Assert.Equal(LogEventLevel.Warning, ((object)"Warn").Parse(true, LogEventLevel.Warning));
        }

        [Fact]
        public async Task ApplicationSettings_KeepWhatIsSaved_ForTheNextStart()
        {
            using (var container = OpentreeServices.Container())
            {
                await container.Resolve<IApplicationInfo>().UpdateOpentreeServiceUri("https://opentree.example/");
            }

            using (var container = OpentreeServices.Container())
            {
                var settings = await container.Resolve<IApplicationInfo>().GetSettings();
                Assert.Equal("https://opentree.example/", settings.OpentreeServiceUri);
            }
        }

        // One process plays both parts: it serves the pipe as the first instance does, then sends
        // its path as a later start does.
        [Fact]
        public async Task SingleInstance_APathSentOverThePipe_ReachesTheServingInstancesMessenger()
        {
            using var container = OpentreeServices.Container();
            var messenger = container.Resolve<IApplicationMessenger>();
            var received = new TaskCompletionSource<RequestNavigationNotification>();
            messenger.Register<RequestNavigationNotification>(this, n => received.TrySetResult(n));
            ApplicationInstanceHandler.ApplicationMessenger = messenger;

            Assert.True(await ApplicationInstanceHandler.TryCreateInstance());
            await ApplicationInstanceHandler.NotifyMainInstance();

            Assert.Equal("", (await received.Task.WaitAsync(TimeSpan.FromSeconds(10))).Path);
        }
    }
}
