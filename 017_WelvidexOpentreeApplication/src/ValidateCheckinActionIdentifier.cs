/*
 * Memberless IActionIdentifier implementation; nothing but its type distinguishes instances.
 */
namespace Welvidex.Opentree.Application
{
    public class ValidateCheckinActionIdentifier : IActionIdentifier
    {

    }
}
