/*
 * IActionIdentifier implementation with no fields; its type alone serves as identifier.
 */
namespace Welvidex.Opentree.Application
{
    public class SelectCopyKeywordValuesActionIdentifier : IActionIdentifier
    {
    }
}
