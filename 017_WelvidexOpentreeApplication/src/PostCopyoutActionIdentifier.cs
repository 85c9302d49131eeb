/*
 * Empty IActionIdentifier implementation; no members, so instances differ only by reference.
 */
namespace Welvidex.Opentree.Application
{
    public class PostCopyoutActionIdentifier : IActionIdentifier
    {

    }
}
