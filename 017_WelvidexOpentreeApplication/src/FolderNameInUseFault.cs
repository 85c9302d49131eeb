/*
 * Empty marker type signalling that a folder name is already in use.
 */
namespace Welvidex.Opentree.Application
{
    public class FolderNameInUseFault
    {
    }
}
