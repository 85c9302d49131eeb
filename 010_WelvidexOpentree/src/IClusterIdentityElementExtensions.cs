/*
 * Gets the identity element of a cluster model. It throws ArgumentNullException for a null model
 * and ClusterModelNotAuthenticatedException when the model has no identity element.
 */
using System;

namespace Welvidex.Opentree
{
    public static class IClusterIdentityElementExtensions
    {
        public static IClusterIdentityElement Identity(
            this IClusterModel cluster)
        {
            if (cluster == null)
            {
                throw new ArgumentNullException(nameof(cluster));
            }

            return cluster.TryGetElement<IClusterIdentityElement>() ??
                throw new ClusterModelNotAuthenticatedException();
        }
    }
}
