/*
 * A model of IClusterElement items that also stores a settable ClusterEnvironment value.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Internal
{
    /// <inheritdoc />
    [IocType(ExternallyOwned = true)]
    internal class ClusterModel : AbstractModel<IClusterElement>, IClusterModel
    {
        public ClusterEnvironment ClusterEnvironment { get; set; }
    }
}
