using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Execution of a file transfer failed because ticketId does not reflect a current run of transfer ticket generation.
    /// </summary>
    public class FileTransferTicketGroupNotFoundFault
    {
        /// <summary>
        /// The group id that could not be matched.
        /// </summary>
        public Guid GroupId { get; set; }
    }

    /// <summary>
    /// Execution of a file transfer failed because fileGroupId does not reflect any of the files in a FileTransferTicketGroup.
    /// </summary>
    public class FileTransferTicketNotFoundFault
    {
        /// <summary>
        /// The ticket id that could not be matched.
        /// </summary>
        public Guid TicketId { get; set; }
    }

    /// <summary>
    /// Execution of a file transfer failed because ticket type does not reflect the operation that would have been performed to produce it.
    /// </summary>
    public class InvalidFileTransferTicketTypeFault
    {
    }
}
