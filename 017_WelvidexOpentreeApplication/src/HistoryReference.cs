namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A reference recorded in the history of a document.
    /// </summary>
    public class HistoryReference
    {
        /// <summary>
        /// Gets or sets the Id of the reference.
        /// </summary>
        public long ReferenceId { get; set; }
        /// <summary>
        /// Gets or sets the path of the referenced child.
        /// </summary>
        public string ChildPath { get; set; }
        /// <summary>
        /// Gets or sets the dependency type of the reference.
        /// </summary>
        public ReferenceDependencyType Dependency { get; set; }
        /// <summary>
        /// Gets or sets the kind of update applied to the reference.
        /// </summary>
        public UpdateReferenceType UpdateType { get; set; }
        /// <summary>
        /// Gets or sets the Id of the referenced child document, or -1 if none.
        /// </summary>
        public long ChildDocumentId { get; set; } = -1;
        /// <summary>
        /// Gets or sets the Id of the referenced child template, or -1 if none.
        /// </summary>
        public long ChildTemplateId { get; set; } = -1;
    }
}
