using System.Runtime.InteropServices;

namespace Welvidex.Opentree
{
    /// <summary>
    /// A base class for cluster-aware models.
    /// </summary>
    [ComVisible(false)]
    public interface IClusterModel : IAbstractModel<IClusterElement>
    {
        /// <summary>
        /// Gets or sets the Cluster environment. The Cluster environment is a component
        /// of the Cluster root URI used to locate the Cluster. If it is configured
        /// incorrectly the Cluster will not be found.
        /// </summary>
        /// <remarks>
        /// Care needs to be taken to block instances of configuration where the
        /// Cluster environment is configured incorrectly. Configuring the Cluster
        /// environment incorrectly should not be possible.
        /// </remarks>
        ClusterEnvironment ClusterEnvironment { get; set; }
    }
}
