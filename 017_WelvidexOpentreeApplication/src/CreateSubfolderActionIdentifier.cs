/*
 * Marker class implementing IActionIdentifier; carries no fields, properties or behaviour.
 */
namespace Welvidex.Opentree.Application
{
    public class CreateSubfolderActionIdentifier : IActionIdentifier
    {

    }
}
