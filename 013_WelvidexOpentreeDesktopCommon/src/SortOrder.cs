namespace Welvidex.Opentree.Desktop.Common
{
    public enum SortOrder
    {
        None,
        Ascending,
        Descending
    }
}
