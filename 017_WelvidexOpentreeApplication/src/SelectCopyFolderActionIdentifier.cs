/*
 * Stateless marker implementing IActionIdentifier, with no members of its own.
 */
namespace Welvidex.Opentree.Application
{
    public class SelectCopyFolderActionIdentifier : IActionIdentifier
    {

    }
}
