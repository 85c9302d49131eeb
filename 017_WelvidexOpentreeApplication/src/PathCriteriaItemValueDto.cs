/*
 * Holds instance, folder and set ids plus a path for a path criteria value.
 */
namespace Welvidex.Opentree.Application
{
    public class PathCriteriaItemValueDto
    {
        public long InstanceId { get; set; }

        public long FolderId { get; set; }

        public long SetId { get; set; }

        public string Path { get; set; }
    }
}
