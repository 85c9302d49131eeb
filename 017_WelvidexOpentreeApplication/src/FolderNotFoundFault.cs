/*
 * Signals a missing folder, carrying the Id that was looked up.
 */
namespace Welvidex.Opentree.Application
{
    public class FolderNotFoundFault
    {
        public long Id { get; set; }
    }
}
