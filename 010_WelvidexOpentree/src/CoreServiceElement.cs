using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welvidex.Opentree.Cluster.Element;
using Welvidex.Opentree.WebApi;
using Serilog.Events;

namespace Welvidex.Opentree
{
    /// <summary>
    /// An element used to obtain default service information.
    /// </summary>
    public class CoreServiceElement : ICoreServiceElement
    {
        /// <summary>
        /// The default HTTP port to use when access a service via localhost.
        /// </summary>
        public const ushort DefaultLocalhostHttpPort = 15002;

        /// <summary>
        /// The default HTTP port to use when accessing a service over HTTP.
        /// </summary>
        public const ushort DefaultHttpPort = 80;

        /// <summary>
        /// The default HTTPS port to use when accessing a service over HTTPS.
        /// </summary>
        public const ushort DefaultHttpsPort = 443;
        /// <summary>
        /// The data paths are derived from these on every access, so product initialisation can
        /// happen after this element exists.
        /// </summary>
        private readonly ICoreCompanyElement _companyElement;
        private readonly ICoreProductElement _productElement;

        /// <summary>
        /// Gets or sets a value indicating whether SSL should be required when calling a service.
        /// </summary>
        public bool RequireSSL { get; set; } = true;

        /// <summary>
        /// Gets or sets the port number to use when calling a service. This is usually 443 for
        /// HTTPS or 80 for HTTP.
        /// </summary>
        public ushort Port { get; set; } = DefaultHttpsPort;

        /// <summary>
        /// Gets or sets the default port number to use when using localhost. This is normally
        /// 12001 (for the Cluster), 12010 (for Bossa) or 15002 (for Project Builder and
        /// Project Viewer).
        /// </summary>
        public ushort LocalhostHttpPort { get; set; } = DefaultLocalhostHttpPort;

        /// <summary>
        /// When set to true this aborts all requests to all services after logout regardless
        /// of whether those requests were initiated automatically or by the user.
        /// </summary>
        public bool Initialised { get; set; }

        /// <summary>
        /// When set to true it disables SSL validation for the Cluster, Cluster identity services
        /// and the service bus connection. 
        /// </summary>
        public bool DisableSSLValidation { get; set; }

        /// <summary>
        /// Gets the local root URI of all OpenTree services.
        /// </summary>
        public string LocalhostRootUri =>
            $"{GetProtocolPrefix(ServiceProtocol.LocalhostHttp)}localhost:{LocalhostHttpPort}/";

        /// <summary>
        /// Gets or sets the domain name upon which all OpenTree services are hosted. This would normally
        /// be a non-localhost hostname.
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// Gets the protocol over which external HTTP calls to services should be accessed.
        /// </summary>
        public string ExternalProtocol => RequireSSL ? "https" : "http";

        /// <summary>
        /// Gets the collection of OpenTree services that we know about.
        /// </summary>
        public IList<ServiceProvision> Services { get; } = new List<ServiceProvision>();

        /// <summary>
        /// Gets the application root data path.
        /// </summary>
        public string ApplicationRootDataPath =>
            Path.Combine(
                _companyElement.CommonAppDataPath,
                "Opentree");

        /// <summary>
        /// Gets the application data path.
        /// </summary>
        public string ApplicationDataPath =>
            Path.Combine(
                ApplicationRootDataPath,
                _productElement.Name);

        internal CoreServiceElement(
            ICoreCompanyElement companyElement,
            ICoreProductElement productElement)
        {
            this._companyElement = companyElement;
            this._productElement = productElement;
        }

        /// <summary>
        /// Gets the custom external-facing root URI of an OpenTree service, for creating a URI using a non-default port.
        /// </summary>
        /// <param name="suffix">The service suffix.</param>
        /// <param name="port">An integer specifying the port number to use. This is ignored for localhost</param>
        /// <param name="includePort">A value indicating whether to include the port in the URI.</param>
        /// <param name="protocol">Specifies the protocol to use. The default protocol to use is specified in the
        /// service settings, or use http for localhost access.</param>
        public string CustomExternalRootUri(
            ServiceTypeSuffix suffix,
            ushort port,
            bool includePort = true,
            ServiceProtocol protocol = ServiceProtocol.ExternalHttp) =>
                ExternalRootUri(suffix, port, includePort, protocol);

        /// <summary>
        /// Gets the external-facing root URI of an OpenTree service.
        /// </summary>
        /// <param name="suffix">The service suffix.</param>
        /// <param name="includePort">A value indicating whether to include the port in the URI.</param>
        /// <param name="protocol">Specifies the protocol to use. The default protocol to use is specified in the
        /// service settings, or use http for localhost access.</param>
        public string ExternalRootUri(
            ServiceTypeSuffix suffix,
            bool includePort = true,
            ServiceProtocol protocol = ServiceProtocol.ExternalHttp) =>
                ExternalRootUri(suffix, Port, includePort, protocol);

        /// <summary>
        /// Gets the CORS origin URIs.
        /// </summary>
        public IEnumerable<string> GetCorsOrigins()
        {
            // The scheme follows RequireSSL, not Port.
            var scheme = GetProtocolPrefix(ServiceProtocol.ExternalHttp);

            return new[]
            {
                $"{scheme}{DomainName}/api",
                $"{scheme}{DomainName}/www",
                $"{scheme}{DomainName}/admin",
                $"{scheme}{DomainName}/data",
                $"{scheme}{DomainName}/signin",
                $"{scheme}{DomainName}/signup",
                $"{scheme}{DomainName}"
            };
        }

        /// <summary>
        /// Port follows the current RequireSSL, so set RequireSSL before calling this.
        /// </summary>
        public void SetPortToDefault()
        {
            // For example, RequireSSL true gives 443 and false gives 80.
            Port = RequireSSL ? DefaultHttpsPort : DefaultHttpPort;
            // The localhost port is always reset to 15002, whatever the previous value.
            LocalhostHttpPort = DefaultLocalhostHttpPort;
        }

        /// <summary>
        /// Both public overloads funnel here. ExternalRootUri passes the Port property and
        /// CustomExternalRootUri passes the caller's port. An unrecognised protocol gives an empty
        /// prefix, so the result has no scheme.
        /// </summary>
        private string ExternalRootUri(
            ServiceTypeSuffix suffix,
            ushort port,
            bool includePort = true,
            ServiceProtocol protocol = ServiceProtocol.ExternalHttp) =>
                GetProtocolPrefix(protocol) +
                ServiceSuffixConstants.GetFqdn(suffix, DomainName, port, includePort);


        /// <summary>
        /// Gets the protocol prefix.
        /// </summary>
        private string GetProtocolPrefix(ServiceProtocol protocol) =>
            protocol switch
            {
                ServiceProtocol.ExternalHttp => string.Concat(ExternalProtocol, "://"),
                ServiceProtocol.LocalhostHttp => "http://",
                ServiceProtocol.SecureHttp => "https://",
                _ => string.Empty
            };
    }
}
