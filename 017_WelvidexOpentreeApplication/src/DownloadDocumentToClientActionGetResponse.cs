using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Details the client needs to download a document: the ticket to redeem, the expected size and
    /// hash, and where to save the file.
    /// </summary>
    public class DownloadDocumentToClientActionGetResponse
    {
        /// <summary>
        /// The id of the <see cref="FileTransferTicket" />
        /// </summary>
        public Guid FileTransferTicketId { get; set; }

        /// <summary>
        /// The length in bytes of the file to download
        /// </summary>
        public long Length { get; set; }

        /// <summary>
        /// The md5 hash of the file to download
        /// </summary>
        public string Md5 { get; set; }

        /// <summary>
        /// The local path to save the file to
        /// </summary>
        public string LocalPath { get; set; }
    }
}
