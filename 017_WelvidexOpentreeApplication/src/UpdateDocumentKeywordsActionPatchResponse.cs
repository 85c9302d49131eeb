namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// The ID of a keyword value created by the request.
    /// </summary>
    public class UpdateDocumentKeywordsActionPatchResponse
    {
        /// <summary>
        /// Gets or sets the keyword value Id, if a value has been added to the system as part of the request.
        /// </summary>
        public long KeywordValueId { get; set; }
    }
}
