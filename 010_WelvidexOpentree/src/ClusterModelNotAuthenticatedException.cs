using System;

namespace Welvidex.Opentree
{
    /// <summary>
    /// Thrown for a cluster model that has no identity element.
    /// </summary>
    [Serializable]
    public class ClusterModelNotAuthenticatedException : Exception
    {
    }
}
