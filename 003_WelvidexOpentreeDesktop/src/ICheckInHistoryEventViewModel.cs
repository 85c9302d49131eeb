namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Entry of the check in event in a document's history.
    /// </summary>
    public interface ICheckInHistoryEventViewModel : IHistoryEventViewModel
    {
    }
}
