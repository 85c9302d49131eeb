namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Links a path on the client to a document identifier.
    /// </summary>
    public class DocumentPathIdentifierDto
    {
        /// <summary>
        /// Gets the document path.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets the document identifier.
        /// </summary>
        public DocumentIdDto DocumentIdentifier { get; set; }
    }
}
