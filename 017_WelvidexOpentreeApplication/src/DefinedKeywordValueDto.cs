/*
 * Describes one predefined value a keyword may take, with its parent and context ids and the file
 * and reference prefixes attached.
 */
namespace Welvidex.Opentree.Application
{
    public class DefinedKeywordValueDto
    {
        public long Id { get; set; }

        public long KeywordId { get; set; }

        public string Alias { get; set; }

        public long ParentId { get; set; }

        public long ContextId { get; set; }

        public string FilePrefix { get; set; }

        public string ReferencePrefix { get; set; }
    }
}
