using System.Collections.Generic;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree
{
    /// <summary>
    /// Defines an element that provides information about the OpenTree services.
    /// </summary>
    public interface ICoreServiceElement : ICoreElement
    {
        /// <summary>
        /// Gets or sets a value indicating whether SSL should be required when calling a service.
        /// </summary>
        bool RequireSSL { get; set; }

        /// <summary>
        /// Gets or sets the port number to use when calling a service. This is usually 443 for
        /// HTTPS or 80 for HTTP.
        /// </summary>
        ushort Port { get; set; }

        /// <summary>
        /// Gets or sets the default port number to use when using localhost. This is normally
        /// 12001 (for the Cluster), 12010 (for Bossa) or 15002 (for Project Builder and
        /// Project Viewer).
        /// </summary>
        ushort LocalhostHttpPort { get; set; }

        /// <summary>
        /// Gets the local root URI of all OpenTree services.
        /// </summary>
        string LocalhostRootUri { get; }

        /// <summary>
        /// Gets the external-facing root URI of an OpenTree service.
        /// </summary>
        /// <param name="suffix">The service suffix.</param>
        /// <param name="includePort">A value indicating whether to include the port in the URI.</param>
        /// <param name="protocol">Specifies the protocol to use. The default protocol to use is specified in the
        /// service settings, or use http for localhost access.</param>
        string ExternalRootUri(ServiceTypeSuffix suffix, bool includePort = true, ServiceProtocol protocol = ServiceProtocol.ExternalHttp);

        /// <summary>
        /// Gets the custom external-facing root URI of an OpenTree service, for creating a URI using a non-default port.
        /// </summary>
        /// <param name="suffix">The service suffix.</param>
        /// <param name="port">An integer specifying the port number to use. This is ignored for localhost</param>
        /// <param name="includePort">A value indicating whether to include the port in the URI.</param>
        /// <param name="protocol">Specifies the protocol to use. The default protocol to use is specified in the
        /// service settings, or use http for localhost access.</param>
        string CustomExternalRootUri(ServiceTypeSuffix suffix, ushort port, bool includePort = true, ServiceProtocol protocol = ServiceProtocol.ExternalHttp);

        /// <summary>
        /// Gets the application root data path.
        /// </summary>
        string ApplicationRootDataPath { get; }

        /// <summary>
        /// Gets the application data path.
        /// </summary>
        string ApplicationDataPath { get; }

        /// <summary>
        /// Gets or sets the domain name upon which all OpenTree services are hosted. This would normally
        /// be a non-localhost hostname.
        /// </summary>
        string DomainName { get; set; }

        /// <summary>
        /// Gets the collection of OpenTree services that we know about.
        /// </summary>
        IList<ServiceProvision> Services { get; }

        /// <summary>
        /// Gets the CORS origin URIs.
        /// </summary>
        IEnumerable<string> GetCorsOrigins();

        /// <summary>
        /// When set to true this aborts all requests to all services after logout regardless
        /// of whether those requests were initiated automatically or by the user.
        /// </summary>
        bool Initialised { get; set; }

        /// <summary>
        /// When set to true it disables SSL validation for the Cluster, Cluster identity services
        /// and the service bus connection. 
        /// </summary>
        bool DisableSSLValidation { get; set; }

        /// <summary>
        /// Resets both ports. Port depends on the current RequireSSL.
        /// </summary>
        void SetPortToDefault();
    }
}
