using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree
{
    /// <summary>
    /// This is a container class for common Welvidex OpenTree settings.
    /// </summary>
    [IocType(InstanceScope.SingleInstance)]
    public class CoreModel : AbstractModel<ICoreElement>, ICoreModel
    {
    }

    /// <summary>
    /// Defines the external dependencies on other services for a service and the minimum
    /// versions supported.
    /// </summary>
    public class ServiceDependency
    {
        /// <summary>
        /// Gets or sets the URI identifier. The URI identifier is service dependent (all opentree services end with "/api"
        /// and warehouse services begin with "/warehouse"), for example in a local installation of Bossa the URI identifier
        /// of the Cluster services is "http://localhost:12010/cluster/api".
        /// </summary>
        public string UriIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the minimum API version supported. This is required because Microsoft won't let us specify
        /// a media type with an older version. We could have different media types. (The version number should be
        /// used to decide what concrete types get deserialised "magically" and implicitly. All concrete subclasses
        /// would then be suffixed _vX where X is the service version for the media type.) But for the moment
        /// different media types seems harsh. We should keep the version so we can use it to decide what to bring
        /// in if under a future release someone wants different magic.
        /// </summary>
        public short MinimumApiVersion { get; set; }
    }
}
