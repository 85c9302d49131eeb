/*
 * Wraps the identity discovery endpoint on top of AbstractApi. Its single call GETs
 * "/IdentityProviders" relative to the base path and deserializes the list of trusted domain
 * providers. The call uses the base class's DefaultPolicy and the caller's cancellation token, and
 * the token defaults to an empty string.
 */
using System;
using System.Collections.Generic;
using Welvidex.Opentree.WebApi;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    public class IdentityPublicApi : AbstractApi
    {
        public IdentityPublicApi(Uri basePath, string token = "", bool allowUnstrustedSSL = false)
            : base(basePath, token, allowUnstrustedSSL) { }

        public IdentityPublicApi(string basePath, string token = "", bool allowUnstrustedSSL = false)
            : base(basePath, token, allowUnstrustedSSL) { }

        public async Task<IList<TrustedDomainIdentityProviderDto>> GetTrustedDomainIdentityProviders(CancellationToken cancellationToken)
        {
            var result = await _client.GetAsync<IList<TrustedDomainIdentityProviderDto>>("/IdentityProviders", DefaultPolicy(cancellationToken), cancellationToken);
            return result;
        }
    }
}
