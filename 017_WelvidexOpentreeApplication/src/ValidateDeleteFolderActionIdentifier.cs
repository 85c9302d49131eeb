/*
 * Stateless class implementing IActionIdentifier with no fields, properties or behaviour.
 */
namespace Welvidex.Opentree.Application
{
    public class ValidateDeleteFolderActionIdentifier : IActionIdentifier
    {
    }
}
