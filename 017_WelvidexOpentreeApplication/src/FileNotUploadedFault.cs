using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A file has not been uploaded in the attempted download. Get all the tickets again and upload.
    /// </summary>
    public class FileNotUploadedFault
    {
        /// <summary>
        /// List of Ticket Ids which haven't been uploaded
        /// </summary>
        public List<Guid> Tickets { get; set; }
    }
}
