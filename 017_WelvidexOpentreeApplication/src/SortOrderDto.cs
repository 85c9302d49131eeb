/*
 * Two-way sort order; Ascending is zero and so it is the default.
 */
namespace Welvidex.Opentree.Application
{
    public enum SortOrderDto
    {
        Ascending,
        Descending
    }
}
