/*
 * Payloads for choosing the source folder to copy: GET returns its id and name, and POST sends
 * back a folder id.
 */
namespace Welvidex.Opentree.Application
{
    public class PasteSourceFolderDto
    {
        public long Id { get; set; }

        public string Name { get; set; }
    }

    public class SelectCopyFolderActionGetResponse
    {
        public PasteSourceFolderDto SourceFolder { get; set; }
    }

    public class SelectCopyFolderActionPostRequest
    {
        public long FolderId { get; set; }
    }
}
