/*
 * Wraps one GET call that reads the service status, using the client and request policy inherited
 * from AbstractApi. The two constructors differ only in whether the base path arrives as a Uri or
 * as a string.
 */
namespace Welvidex.Opentree.Desktop.Core.Service.Application
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.WebApi;

    public class PublicApi : AbstractApi
    {
        public static readonly string WellKnownServiceName = "/application/public";

        public PublicApi(Uri basePath, IUserToken userToken, bool allowUntrustedSSL)
            : base(basePath, userToken, allowUntrustedSSL)
        {
        }

        public PublicApi(string basePath, IUserToken userToken, bool allowUntrustedSSL)
            : base(basePath, userToken, allowUntrustedSSL)
        {
        }

        /// <summary>
        /// The same token goes both to DefaultPolicy and to GetAsync, so a cancellation reaches the
        /// policy and the request alike. The deserialised response is returned unchanged.
        /// </summary>
        public async Task<GetServiceStatusResponse> GetServiceStatus(CancellationToken cancellationToken)
        {
            GetServiceStatusResponse response = await _client.GetAsync<GetServiceStatusResponse>(
                $"/configuration/servicestatus",
                DefaultPolicy(cancellationToken),
                cancellationToken);

            return response;
        }
    }
}
