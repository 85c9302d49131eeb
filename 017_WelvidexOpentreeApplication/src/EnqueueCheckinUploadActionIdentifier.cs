/*
 * Empty IActionIdentifier implementation holding no data; the type serves as identifier.
 */
namespace Welvidex.Opentree.Application
{
    public class EnqueueCheckinUploadActionIdentifier : IActionIdentifier
    {

    }
}
