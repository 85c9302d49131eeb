/*
 * Request to create a named folder type within a folder type group.
 */
namespace Welvidex.Opentree.Application
{
    public class CreateFolderTypeRequest
    {
        public string Name { get; set; }

        public long FolderTypeGroupId { get; set; }
    }
}
