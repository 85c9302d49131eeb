using System;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Autofac.Extras.Bootstrap;
using Program.Tests.WebApi;
using Welvidex.Opentree;
using Xunit;

namespace Program.Tests.Models
{
    // A cluster on 127.0.0.1: its directory names the identity service, which issues a new token
    // for the refresh token; the items service refuses any other bearer token.
    public class ClusterIdentityTests
    {
        private static string Jwt(string userId) =>
            new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(claims: new[] { new Claim("sub", userId) }));

        private static readonly string Expired = Jwt("7"), Fresh = Jwt("8");

        private static (int, string, byte[]) Answer(System.Net.HttpListenerRequest request, byte[] body, string baseAddress)
        {
            string path = request.Url.AbsolutePath, form = Encoding.UTF8.GetString(body);
            string json = path == "/Cluster/Public/Directory/Service/%252FIdentity" ? $"[\"{baseAddress}identity\"]"
                : path == "/Cluster/Public/Directory/Service/%252FMissing" ? "[]"
                : path == "/identity/connect/token" && form.Contains("refresh_token=r1") && request.Headers["session"] == "s1"
                    ? $"{{\"access_token\":\"{Fresh}\",\"refresh_token\":\"r2\",\"token_type\":\"Bearer\",\"expires_in\":60}}"
                : path == "/items/1" && request.Headers["Authorization"] == "Bearer " + Fresh ? "{\"Id\":1,\"Name\":\"one\"}"
                : null;
            return json == null ? (401, null, null) : (200, "application/json", Encoding.UTF8.GetBytes(json));
        }

        [Fact]
        public async Task ExpiredToken_IsRefreshedThroughTheIdentityServiceTheDirectoryNames()
        {
            LoopbackServer server = null;
            server = new LoopbackServer((request, body) => Answer(request, body, server.BaseAddress));
            using var _ = server;
            var builder = new ContainerBuilder();
            builder.ScanAssembly(typeof(ICoreModel).Assembly);
            using var container = builder.Build();

            var cluster = container.Resolve<IClusterModel>();
            cluster.Directory().SetClusterRootAddress(server.BaseAddress, false);
            Uri identityAddress = await cluster.Directory().GetServiceAddress("/Identity");
            await Assert.ThrowsAsync<ServiceNotFoundException>(() => cluster.Directory().GetServiceAddress("/Missing"));

            var identity = container.Resolve<Func<IClusterIdentityElement>>()();
            identity.SetAuthenticatedUser(new AuthenticatedUserInput(identityAddress, Expired, "r1", DateTime.UtcNow, "Password", "tp", "s1", "pc"));
            cluster.AddElement(identity);
            using var api = new ItemsApi(server.BaseAddress, cluster.Identity());

            var item = await api.Get("/items/1", CancellationToken.None);

            Assert.Equal("one", item.Name);
            Assert.Equal((Fresh, "r2", 8), (identity.Token, identity.RefreshToken, identity.Identity.UserId));
        }
    }
}
