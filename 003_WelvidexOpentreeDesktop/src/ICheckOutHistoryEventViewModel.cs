namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Entry of the check out event in a document's history.
    /// </summary>
    public interface ICheckOutHistoryEventViewModel : IHistoryEventViewModel
    {
    }
}
