namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Pairs a document with its source path on the client for check-in.
    /// </summary>
    public class CheckinClientsideDocumentDetailDto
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
        /// Gets the source path of the document on the Windows client.
        /// </summary>
        public string Path { get; set; }
    }
}
