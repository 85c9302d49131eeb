using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring because the requested document version could not be found in
    /// the system.
    /// </summary>
    public class DocumentVersionNotFoundFault
    {
        /// <summary>
        /// The version number that was requested and not found.
        /// </summary>
        public int Version { get; set; }
    }
}
