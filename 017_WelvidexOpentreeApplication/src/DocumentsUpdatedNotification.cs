using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a notification indicating that some documents have been updated
    /// </summary>
    public class DocumentsUpdatedNotification : INotification
    {
        /// <summary>
        /// The documents affected, each identified by instance and document id.
        /// </summary>
        public List<DocumentIdDto> Documents { get; set; }

        /// <summary>
        /// Fixed label for this notification type; it is the same for every instance.
        /// </summary>
        public string Action => "Documents Updated";
        /// <summary>
        /// Always empty; no context is carried with this notification.
        /// </summary>
        public string Context => "";

        public string UserDisplayName { get; set; }
    }
}
