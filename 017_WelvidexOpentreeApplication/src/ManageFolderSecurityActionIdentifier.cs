/*
 * Declares a memberless IActionIdentifier; identification relies entirely on the concrete type.
 */
namespace Welvidex.Opentree.Application
{
    public class ManageFolderSecurityActionIdentifier : IActionIdentifier
    {

    }
}
