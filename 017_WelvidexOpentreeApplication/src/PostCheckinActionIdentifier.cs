/*
 * Marker class implementing IActionIdentifier, holding no data beyond its type.
 */
namespace Welvidex.Opentree.Application
{
    public class PostCheckinActionIdentifier : IActionIdentifier
    {

    }
}
