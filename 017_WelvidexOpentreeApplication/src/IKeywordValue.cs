/*
 * A keyword value: its own id, keyword id, defined value id and text.
 */
namespace Welvidex.Opentree.Application
{
    public interface IKeywordValue
    {
        long Id { get; set; }
        long KeywordId { get; set; }
        long DefinedValueId { get; set; }
        string Value { get; set; }
    }
}
