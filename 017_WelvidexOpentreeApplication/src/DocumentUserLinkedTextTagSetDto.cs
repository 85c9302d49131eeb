/*
 * Pairs a tag-set name with the tag names it uses.
 */
namespace Welvidex.Opentree.Application
{
    public class DocumentUserLinkedTextTagSetDto
    {
        public string SetName { get; set; }
        public DocumentUserLinkedTextTagNamesDto TagNames { get; set; }
    }
}
