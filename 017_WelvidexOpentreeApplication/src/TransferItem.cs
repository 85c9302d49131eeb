using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// One file to move from Source to Destination. Length and Md5 describe the source and let the
    /// receiver check what arrived.
    /// </summary>
    public class TransferItem
    {
        /// <summary>
        /// For internal use
        /// The id of the associated <see cref="FileTransferTicket" />
        /// </summary>
        public Guid FileTransferTicketId { get; set; }

        /// <summary>
        /// The length in bytes of the contents located at the source
        /// </summary>
        public Int64 Length { get; set; }

        /// <summary>
        /// The md5 hash of the file located at the source
        /// </summary>
        public string Md5 { get; set; }

        /// <summary>
        /// Where the bytes come from.
        /// </summary>
        public IFileTransferLocation Source { get; set; }
        /// <summary>
        /// Where the bytes go to.
        /// </summary>
        public IFileTransferLocation Destination { get; set; }

        /// <summary>
        /// A flag indicating that the destination path should be deleted without prompting the user. If this flag is <see langword="false"/>
        /// and the file at <see cref="Destination"/> is not locked but already exists, the operation will fail.
        /// </summary>
        public bool AllowOverwriteWriteableDestination { get; set; }

        /// <summary>
        /// For internal use: Gets or sets a value indicating whether or not the store containing the source was contactable.
        /// </summary>
        public bool StoreAvailable { get; set; } = true;
        
        /// <summary>
        /// Defaults to true, like StoreAvailable, so an item counts as present until a check says
        /// otherwise.
        /// </summary>
        public bool SourceExists { get; set; } = true;
    }
}
