/*
 * Empty IActionIdentifier class, holding no state beyond what its type conveys.
 */
namespace Welvidex.Opentree.Application
{
    public class UpdateDocumentKeywordsActionIdentifier : IActionIdentifier
    {

    }
}
