/*
 * Empty IActionIdentifier implementation, identified entirely through its distinct concrete type.
 */
namespace Welvidex.Opentree.Application
{
    public class SelectDocumentKeywordValuesActionIdentifier : IActionIdentifier
    {
    }
}
