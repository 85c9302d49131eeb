using Serilog;

namespace Welvidex.Opentree
{
    /// <summary>
    /// Adds directory method to cluster model that adds and retrieves the directory element.
    /// </summary>
    public static class ClusterModelDirectoryExtensions
    {
        /// <summary>
        /// Adds or gets the cluster directory from the cluster model.
        /// </summary>
        /// <param name="clusterModel">The cluster model.</param>
        /// <returns>The <see cref="IClusterDirectoryElement"/>.</returns>
        public static IClusterDirectoryElement Directory(this IClusterModel clusterModel)
        {
            // Created lazily on first call. Any environment other than Azure gets the apiary
            // directory.
            if (!clusterModel.ContainsElement<IClusterDirectoryElement>())
            {
                var environment = clusterModel.ClusterEnvironment;
                if (environment == ClusterEnvironment.Azure)
                {
                    clusterModel.AddElement(new AzureClusterDirectoryElement());
                }
                else
                {
                    clusterModel.AddElement(new ApiaryClusterDirectoryElement());
                }
            }

            // GetElement uses Single, so this throws if more than one directory element was added.
            return clusterModel.GetElement<IClusterDirectoryElement>();
        }
    }
}
