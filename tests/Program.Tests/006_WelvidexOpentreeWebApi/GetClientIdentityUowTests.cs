using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Autofac;
using Autofac.Extras.Bootstrap;
using Microsoft.AspNetCore.Http;
using Welvidex.Opentree.WebApi;
using Xunit;

namespace Program.Tests.WebApi
{
    public class GetClientIdentityUowTests
    {
        private static readonly Claim[] Claims =
        {
            new Claim(CustomClaims.Subject, "42"), new Claim(CustomClaims.ClientId, "UserClient"),
            new Claim(ClaimTypes.Name, "Ada Lovelace"), new Claim(ClaimTypes.GivenName, "Ada"),
            new Claim(ClaimTypes.Surname, "Lovelace"), new Claim(CustomClaims.Initials, "AL"),
            new Claim(ClaimTypes.Email, "ada@example.test"), new Claim(CustomClaims.Signature, "sig"),
            new Claim(ClaimTypes.Thumbprint, "tp"), new Claim(CustomClaims.Session, "s1"),
        };

        private static Task<UserClientIdentity> Run(params Claim[] claims)
        {
            var builder = new ContainerBuilder();
            builder.ScanAssembly(typeof(IGetClientIdentityUow).Assembly);
            var uow = builder.Build().Resolve<System.Func<GetClientIdentityInput, IGetClientIdentityUow>>();
            var context = new DefaultHttpContext { User = new ClaimsPrincipal(new ClaimsIdentity(claims)) };
            return uow(new GetClientIdentityInput(context)).Run();
        }

        [Fact]
        public async Task ReadsTheCallersIdentityFromItsClaims()
        {
            var identity = await Run(Claims);

            Assert.Equal((42, "UserClient", "AL", "s1", null), (identity.UserId, identity.ClientId, identity.Initials, identity.SessionId, identity.Machine));
        }

        [Fact]
        public async Task MissingInitialsClaim_IsAnIdentityNotFoundFault()
        {
            await Assert.ThrowsAsync<WebApiFaultException<IdentityNotFoundFault>>(
                () => Run(Claims.Where(c => c.Type != CustomClaims.Initials).ToArray()));
        }
    }
}
