/*
 * Wraps one GET call that lists search folders, using the client and request policy inherited from
 * AbstractApi. Construction only forwards the base path, user token and SSL flag to the base
 * class.
 */
namespace Welvidex.Opentree.Desktop.Core.Service.Application
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.WebApi;

    public class SearchFolderApi : AbstractApi
    {
        public static readonly string WellKnownServiceName = "/Application/Secured";

        public SearchFolderApi(Uri basePath, IUserToken userToken, bool allowUntrustedSSL)
            : base(basePath, userToken, allowUntrustedSSL)
        {
        }

        public SearchFolderApi(string basePath, IUserToken userToken, bool allowUntrustedSSL)
            : base(basePath, userToken, allowUntrustedSSL)
        {
        }

        /// <summary>
        /// No arguments are sent besides the fixed path. The cancellation token is shared between
        /// DefaultPolicy and GetAsync, and the deserialised response is returned unchanged.
        /// </summary>
        public async Task<GetSearchFoldersResponse> GetSearchFolders(CancellationToken cancellationToken)
        {
            GetSearchFoldersResponse response = await _client.GetAsync<GetSearchFoldersResponse>(
                $"/searchFolder",
                DefaultPolicy(cancellationToken),
                cancellationToken);

            return response;
        }
    }
}
