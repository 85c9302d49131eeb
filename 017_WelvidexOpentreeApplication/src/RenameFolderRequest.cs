/*
 * Input carrying the new alias for a folder being renamed.
 */
namespace Welvidex.Opentree.Application
{
    public class RenameFolderRequest
    {
        public string NewAlias { get; set; }
    }
}
