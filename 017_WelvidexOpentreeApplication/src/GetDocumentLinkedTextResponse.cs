namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Provides details about the structure of a document.
    /// </summary>
    public class GetDocumentLinkedTextResponse
    {
        /// <summary>
        /// Gets the details about the document IDL group.
        /// </summary>
        public IdlGroupDto IdlGroup { get; set; }
    }
}
