/*
 * Declares an API client with no endpoints of its own. Each constructor passes the base path (as a
 * Uri or a string), the user token and the SSL flag straight to AbstractApi.
 */
namespace Welvidex.Opentree.Desktop.Core.Service.Application
{
    using System;
    using Welvidex.Opentree.WebApi;

    public class ProfileApi : AbstractApi
    {
        public ProfileApi(Uri basePath, IUserToken userToken, bool allowUntrustedSSL)
            : base(basePath, userToken, allowUntrustedSSL)
        {
        }

        public ProfileApi(string basePath, IUserToken userToken, bool allowUntrustedSSL)
            : base(basePath, userToken, allowUntrustedSSL)
        {
        }
    }
}
