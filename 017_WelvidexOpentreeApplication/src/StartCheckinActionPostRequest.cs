using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Each tuple is (Folder ID, Document ID, Rendition ID), the first three fields of
    /// AvailableDocuments, with no file name.
    /// </summary>
    public class StartCheckinActionPostRequest
    {
        /// <summary>
        /// Gets the documents selected by the user.
        /// </summary>
        public IList<ValueTuple<long, long, Guid>> SelectedDocuments { get; set; }
    }
}
