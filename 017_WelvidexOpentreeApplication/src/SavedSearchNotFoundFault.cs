using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Fault for not finding a saved search
    /// </summary>
    public class SavedSearchNotFoundFault
    {
        /// <summary>
        /// Gets or sets the id of the saved search that was not found
        /// </summary>
        public Guid Id { get; set; }
    }
}
