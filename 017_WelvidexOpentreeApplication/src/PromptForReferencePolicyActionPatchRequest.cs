using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Provides details about document IDs selected to be checked out, copied out, not downloaded or cancelled a check-out/referenced document download.
    /// </summary>
    public class PromptForReferencePolicyActionPatchRequest
    {
        /// <summary>
        /// Gets a list of the document IDs that require materialization.
        /// </summary>
        public List<long> CheckOut { get; set; }

        /// <summary>
        /// Gets a list of the document IDs that will be copied out rather than checked out.
        /// </summary>
        public List<long> CopyOut { get; set; }
        /// <summary>
        /// Gets a list of the document IDs that will not be downloaded at all.
        /// </summary>
        public List<long> NoDownload { get; set; }

        /// <summary>
        /// Gets a list of the document IDs that will have the checkout cancelled.
        /// </summary>
        public List<long> Cancel { get; set; }
    }
}
