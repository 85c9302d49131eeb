/*
 * Empty IActionIdentifier implementation with no state, so its type alone identifies it.
 */
namespace Welvidex.Opentree.Application
{
    public class BasicFolderDetailsActionIdentifier : IActionIdentifier
    {

    }
}
