using System.Collections.Generic;

namespace Welvidex.Opentree
{
    /// <summary>
    /// Provides service configuration information which a service agent will use
    /// to obtain information about a particular service.
    /// </summary>
    public class ServiceProvision
    {
        /// <summary>
        /// Gets or sets the addresss of the service.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Gets or sets the identifier URI part. This should not include the version number after API.
        /// </summary>
        /// <example>api</example>
        /// <example>health/api</example>
        public string IdentifierUriPart { get; set; }

        /// <summary>
        /// Gets or sets the health check URI part. This should include the version number after API or after WARM.
        /// The root of the health check will include a number at the start. This corresponds to the number of
        /// components above the root that should be joined using hyphens to create the virtual host.
        /// </summary>
        /// <example>3-api/api/v2</example>
        /// <example>3-health/warehouse/v2</example>
        public string HealthCheckUriPart { get; set; }

        /// <summary>
        /// Gets or sets the supported versions.
        /// </summary>
        public IList<short> SupportedVersions { get; set; } = new List<short>();
    }
}
