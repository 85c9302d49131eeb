/*
 * Empty marker class implementing IActionIdentifier; carries nothing but its type.
 */
namespace Welvidex.Opentree.Application
{
    public class SelectCopyNumberingActionIdentifier : IActionIdentifier
    {
    }
}
