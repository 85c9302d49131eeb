namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Entry of the delete document event in a document's history.
    /// </summary>
    public interface IDeleteDocumentHistoryEventViewModel : IHistoryEventViewModel
    {
    }
}
