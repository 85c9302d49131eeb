namespace Welvidex.Opentree
{
    /// <summary>
    /// The environment in which the Cluster is hosted.
    /// </summary>
    public enum ClusterEnvironment
    {
        /// <summary>
        /// The values are explicit, and Apiary is 0, the default for an unset field.
        /// </summary>
        Apiary = 0,
        Azure = 1,
    }
}
