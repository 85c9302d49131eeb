/*
 * Search keyword sources: free text, predefined, both, or system.
 */
namespace Welvidex.Opentree.Application
{
    public enum SearchKeywordType
    {
        FreeText,
        Predefined,
        PredefinedAndFreeText,
        System
    }
}
