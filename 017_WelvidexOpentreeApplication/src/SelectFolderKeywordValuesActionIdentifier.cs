/*
 * Empty IActionIdentifier type; instances are interchangeable because they hold no fields.
 */
namespace Welvidex.Opentree.Application
{
    public class SelectFolderKeywordValuesActionIdentifier : IActionIdentifier
    {

    }
}
