/*
 * Request to add one keyword value to a document; DefinedKeywordValueId defaults to -1.
 */
namespace Welvidex.Opentree.Application
{
    public class AddDocumentKeywordValueRequest
    {
        public long KeywordId { get; set; }
        public long DefinedKeywordValueId { get; set; } = -1;
        public string Value { get; set; }
        public UpdateKeywordType UpdateType { get; set; }
    }
}
