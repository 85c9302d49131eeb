namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Entry of the document rejected event in a document's history.
    /// </summary>
    public interface IDocumentRejectedHistoryEventViewModel : IHistoryEventViewModel
    {
    }
}
