using System.Collections.Generic;

namespace Welvidex.Opentree
{
    /// <summary>
    /// The core client element for a model.
    /// </summary>
    public interface ICoreClientElement : ICoreElement
    {
        /// <summary>
        /// Gets a list of service dependencies used when accessing OpenTree services. This information
        /// determines which version of a service the client will use, and is available for all
        /// standard services.
        /// </summary>
        List<ServiceDependency> Dependencies { get; }

        /// <summary>
        /// Gets the path to the local user data folder.
        /// </summary>
        string UserDataPath { get; }
    }
}
