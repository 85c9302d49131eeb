using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Identifies the uploaded file used to update the attachment.
    /// </summary>
    public class SelectFileForUpdateAttachedActionPostRequest
    {
        /// <summary>
        /// Gets the GUID of the selected file to check in from.
        /// </summary>
        public Guid FileId { get; set; }
    }
}
