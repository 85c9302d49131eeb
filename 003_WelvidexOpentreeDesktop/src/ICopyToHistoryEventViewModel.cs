namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Entry of the copy to event in a document's history.
    /// </summary>
    public interface ICopyToHistoryEventViewModel : IHistoryEventViewModel
    {
    }
}
