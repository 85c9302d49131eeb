using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Details the client needs to upload a document, including the expected size and hash of the
    /// local file.
    /// </summary>
    public class UploadDocumentActionGetResponse
    {
        /// <summary>
        /// The id of the <see cref="FileTransferTicket" />
        /// </summary>
        public Guid FileTransferTicketId { get; set; }

        /// <summary>
        /// The length in bytes of the file to upload
        /// </summary>
        public long Length { get; set; }

        /// <summary>
        /// The md5 hash of the file to upload
        /// </summary>
        public string Md5 { get; set; }

        /// <summary>
        /// The local path of the file
        /// </summary>
        public string LocalPath { get; set; }
    }
}
