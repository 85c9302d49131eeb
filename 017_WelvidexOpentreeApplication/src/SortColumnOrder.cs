/*
 * Column sort order with None as 0, unlike SortOrderDto, which has no none value.
 */
namespace Welvidex.Opentree.Application
{
    public enum SortColumnOrder
    {
        None = 0,
        Ascending = 1,
        Descending = 2
    }
}
