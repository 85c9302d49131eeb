namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Links a parent document to a child in an instance. Both child IDs start at -1, which marks
    /// "not given", so only the one that is set has a value other than -1.
    /// </summary>
    public class CreateDocumentReferenceRequest
    {
        public long InstanceId { get; set; }
        public long ParentDocumentId { get; set; }

        /// <summary>
        /// An ID indicating what document should be the child of
        /// the given parent document.
        /// 
        /// Only one of ChildDocumentId and ChildTemplateId should
        /// be passed. Condition for XOR not verified to avoid 
        /// slowing things down.
        /// </summary>
        public long ChildDocumentId { get; set; } = -1;

        /// <summary>
        /// An ID indicating what template should be the child of
        /// the given parent document.
        /// 
        /// Only one of ChildDocumentId and ChildTemplateId should
        /// be passed. Condition for XOR not verified to avoid 
        /// slowing things down.
        /// </summary>
        public long ChildTemplateId { get; set; } = -1;

        /// <summary>
        /// LiveNested and DependencyType are passed through as given.
        /// </summary>
        public bool LiveNested { get; set; }
        public ReferenceDependencyType DependencyType { get; set; }
    }
}
