namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Entry of the document accepted event in a document's history.
    /// </summary>
    public interface IDocumentAcceptedHistoryEventViewModel : IHistoryEventViewModel
    {
    }
}
