/*
 * Client for the NT domain listing, built on AbstractApi with a user token. GetNtDomains issues a
 * GET to the relative path "NtDomains" under WebAppPolicy.Default and returns the deserialized
 * response. WellKnownServiceName holds the "/Identity/Secured" name kept alongside it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Welvidex.Opentree.Identity;
using Welvidex.Opentree.WebApi;
using Polly;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    public class NtDomainApi : AbstractApi
    {
        public static readonly string WellKnownServiceName = "/Identity/Secured";

        public NtDomainApi(Uri basePath, IUserToken userToken, bool allowUntrustedSSL)
            : base(basePath, userToken, allowUntrustedSSL) { }

        public NtDomainApi(string basePath, IUserToken userToken, bool allowUntrustedSSL)
            : base(basePath, userToken, allowUntrustedSSL) { }

        public async Task<GetNtDomainResponse> GetNtDomains(CancellationToken cancellationToken)
        { 
            var ret = await _client.GetAsync<GetNtDomainResponse>("NtDomains", WebAppPolicy.Default(cancellationToken), cancellationToken);
            return ret;
        }
    }
}
