using System;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop.Core.Service.Application
{
    /// <summary>
    /// Provides access to the document batch api.
    /// </summary>
    public class DocumentBatchApi : AbstractApi
    {
        /// <summary>
        /// Service path for this api. Being public and static, it is readable without creating an
        /// instance.
        /// </summary>
        public static readonly string WellKnownServiceName = "/application/secured";

        /// <summary>
        /// Default constructor accepting a <see cref="Uri"/> for the api server.
        /// </summary>
        /// <param name="basePath">The <see cref="Uri"/> to the api server.</param>
        public DocumentBatchApi(Uri basePath, IUserToken userToken, bool allowUntrustedSSL) : base(basePath, userToken, allowUntrustedSSL)
        {
        }

        /// <summary>
        /// Default constructor accepting a <see cref="string"/> for the api server.
        /// </summary>
        /// <param name="basePath">The <see cref="string"/> to the api server.</param>
        public DocumentBatchApi(string basePath, IUserToken userToken, bool allowUntrustedSSL) : base(basePath, userToken, allowUntrustedSSL)
        {
        }
    }
}
