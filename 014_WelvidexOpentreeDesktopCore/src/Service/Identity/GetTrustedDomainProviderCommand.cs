/*
 * Finds the trusted domain identity provider registered for one domain name. Execute resolves the
 * "/Identity/Discovery" address and lists every provider through IdentityPublicApi with an empty
 * token. It returns the first provider whose DomainName matches case-insensitively. Having no
 * provider is not an error: the result is null and the reason is logged at debug level.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.WebApi;
using Serilog;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    public class GetTrustedDomainProviderCommandInput
    {
        public string DomainName { get; private set; }

        public IClusterModel ClusterModel { get; private set; }

        public System.Threading.CancellationToken CancellationToken { get; private set; }

        public GetTrustedDomainProviderCommandInput(
            string domainName,
            IClusterModel clusterModel,
            System.Threading.CancellationToken cancellationToken)
        {
            // Empty or whitespace-only names are rejected with ArgumentNullException.
            if (string.IsNullOrWhiteSpace(domainName)) throw new ArgumentNullException(nameof(domainName));

            DomainName = domainName;
            ClusterModel = clusterModel ?? throw new ArgumentNullException(nameof(clusterModel));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetTrustedDomainProviderCommand : IGetTrustedDomainProviderCommand
    {
        private readonly IGetTrustedDomainProviderCommandAggregateService _ioc;
        private readonly GetTrustedDomainProviderCommandInput _input;

        public GetTrustedDomainProviderCommand(IGetTrustedDomainProviderCommandAggregateService ioc, GetTrustedDomainProviderCommandInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<TrustedDomainIdentityProviderDto> Execute()
        {
            var identityDiscoveryAddress = await _input.ClusterModel.Directory().GetServiceAddress("/Identity/Discovery", _input.CancellationToken);
            // The empty token string means the provider list is fetched without user credentials;
            // disposal follows the request.
            using (var discoveryApi = new IdentityPublicApi(identityDiscoveryAddress, "", _ioc.CoreModel.Service().DisableSSLValidation))
            {
                var trustedDomainProviders = await discoveryApi.GetTrustedDomainIdentityProviders(_input.CancellationToken);
                // The returned list must be non-null here; an empty list returns null with its own
                // log message.
                if (!trustedDomainProviders.Any())
                {
                    Log.Debug($"{this}: No trusted domain providers were found");
                    return null;
                }

                // Ordinal case-insensitive match, so a requested "CORP" finds a provider stored as
                // "corp". When several match, the first in server order wins; a provider with a
                // null DomainName would throw here.
                var result = trustedDomainProviders.FirstOrDefault(tdp => tdp.DomainName.Equals(_input.DomainName, StringComparison.OrdinalIgnoreCase));
                if (result == null)
                {
                    Log.Debug($"{this}: Could not find a trusted domain provider for '{_input.DomainName}'");
                }

                return result;
            }
        }
    }
}
