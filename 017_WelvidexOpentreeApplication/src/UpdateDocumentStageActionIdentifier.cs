/*
 * Empty IActionIdentifier type; no fields or properties, so type is identity.
 */
namespace Welvidex.Opentree.Application
{
    public class UpdateDocumentStageActionIdentifier : IActionIdentifier
    {

    }
}
