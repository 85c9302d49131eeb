/*
 * Empty marker type signalling that a supplied folder name is invalid.
 */
namespace Welvidex.Opentree.Application
{
    public class InvalidFolderNameFault
    {
    }
}
