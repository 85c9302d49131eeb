namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Entry of the copy from event in a document's history.
    /// </summary>
    public interface ICopyFromHistoryEventViewModel : IHistoryEventViewModel
    {
    }
}
