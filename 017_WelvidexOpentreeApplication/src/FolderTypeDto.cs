/*
 * A folder type, with its context and the group it belongs to.
 */
namespace Welvidex.Opentree.Application
{
    public class FolderTypeDto
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public long ContextId { get; set; }

        public long FolderTypeGroupId { get; set; }

    }
}
