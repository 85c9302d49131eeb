/*
 * Pairs an instance id with a folder id to locate one folder.
 */
namespace Welvidex.Opentree.Application
{
    public class FolderIdDto
    {
        public long InstanceId { get; set; }
        public long FolderId { get; set; }
    }
}
