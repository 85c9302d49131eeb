using Newtonsoft.Json;
using System;
using System.IO;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// File metadata together with its content. The timestamps are UTC so the receiver can restore
    /// them on the local copy.
    /// </summary>
    public class DownloadFileResponse
    {
        /// <summary>
        /// Timestamp of last write
        /// </summary>
        public DateTime LastWriteTimeUtc { get; set; }
        /// <summary>
        /// Timestamp of last access
        /// </summary>
        public DateTime LastAccessTimeUtc { get; set; }
        /// <summary>
        /// Timestamp of creation
        /// </summary>
        public DateTime CreationTimeUtc { get; set; }

        /// <summary>
        /// File attributes
        /// </summary>
        public FileAttributes Attributes { get; set; }

        /// <summary>
        /// Stream to the Downloaded file
        /// </summary>
        [JsonIgnore]
        public Stream Stream { get; set; }

        /// <summary>
        /// Length of the downloaded file
        /// </summary>
        public long FileLength { get; set; }
    }
}
