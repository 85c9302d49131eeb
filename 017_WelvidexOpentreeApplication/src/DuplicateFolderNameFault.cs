/*
 * Signals a duplicate folder name, carrying a RecycleBin flag with it.
 */
namespace Welvidex.Opentree.Application
{
    public class DuplicateFolderNameFault
    {
        public bool RecycleBin { get; set; }
    }
}
