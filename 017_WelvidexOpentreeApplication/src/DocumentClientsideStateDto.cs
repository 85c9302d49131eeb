using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A snapshot of a document's file on the client, which the server uses to decide check-in,
    /// check-out or open steps. FileLength is a double, not a long.
    /// </summary>
    public class DocumentClientsideStateDto
    {
        /// <summary>
        /// Gets the document instance id.
        /// </summary>
        public long InstanceId { get; set; }

        /// <summary>
        /// Gets the document id.
        /// </summary>
        public long DocumentId { get; set; }

        /// <summary>
        /// Gets the path on client.
        /// </summary>
        public string FullPath { get; set; }

        /// <summary>
        /// Gets a value indicating whether the document exists at FullPath.
        /// </summary>
        public bool Exists { get; set; }

        /// <summary>
        /// Gets a value indicating whether the document is ready only at FullPath.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Gets the file length of the document at FullPath.
        /// </summary>
        public double FileLength { get; set; }

        /// <summary>
        /// Gets the time of last write of the file at FullPath.
        /// </summary>
        public DateTime FileLastWriteTimeUtc { get; set; }

        /// <summary>
        /// Gets the signature of the document at FullPath.
        /// </summary>
        public string Signature { get; set; }

        /// <summary>
        /// Gets a value indicating whether the directory FullPath resides in is writeable by the current user.
        /// </summary>
        public bool IsFileWriteable { get; set; }
    }
}
