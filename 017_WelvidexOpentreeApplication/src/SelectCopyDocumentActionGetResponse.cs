/*
 * Returns the document chosen as a copy source, described by PasteSourceDocumentDto's id and
 * filename.
 */
namespace Welvidex.Opentree.Application
{
    public class SelectCopyDocumentActionGetResponse
    {
        public PasteSourceDocumentDto SourceDocument { get; set; }
    }

    public class PasteSourceDocumentDto
    {
        public long Id { get; set; }

        public string Filename { get; set; }
    }
}
