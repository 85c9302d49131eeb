/*
 * Posts the id of the document chosen as the copy source.
 */
namespace Welvidex.Opentree.Application
{
    public class SelectCopyDocumentActionPostRequest
    {
        public long DocumentId { get; set; }
    }
}
