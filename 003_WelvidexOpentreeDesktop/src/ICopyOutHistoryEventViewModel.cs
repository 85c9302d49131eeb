namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Entry of the copy out event in a document's history.
    /// </summary>
    public interface ICopyOutHistoryEventViewModel : IHistoryEventViewModel
    {
    }
}
