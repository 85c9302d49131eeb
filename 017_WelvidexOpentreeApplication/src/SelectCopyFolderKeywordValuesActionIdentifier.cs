/*
 * Empty IActionIdentifier class; instances hold no state, so only the type matters.
 */
namespace Welvidex.Opentree.Application
{
    public class SelectCopyFolderKeywordValuesActionIdentifier : IActionIdentifier
    {

    }
}
