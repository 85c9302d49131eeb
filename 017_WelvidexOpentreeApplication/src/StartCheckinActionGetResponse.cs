using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Each tuple is (Folder ID, Document ID, Rendition ID, Filename), and readers rely on that
    /// order.
    /// </summary>
    public class StartCheckinActionGetResponse
    {
        /// <summary>
        /// Gets the list of documents for checkin in the following order:
        /// Folder ID, Document ID, Rendition ID, Filename.
        /// </summary>
        public IList<ValueTuple<long, long, Guid, string>> AvailableDocuments { get; set; }
    }
}
