namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Provides details about a document-document reference relationship.
    /// </summary>
    public class DocumentReferenceDto
    {
        /// <summary>
        /// Gets the Opentree ID of the document being referenced.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Gets the reference ID of the document reference relationship.
        /// </summary>
        public long ReferenceId { get; set; } = -1;

        /// <summary>
        /// Gets the Windows file name of the document being referenced.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the dependency type of the reference.
        /// </summary>
        public ReferenceDependencyType DependencyType { get; set; }
    }
}
