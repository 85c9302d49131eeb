namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Entry of the update document keywords event in a document's history.
    /// </summary>
    public interface IUpdateDocumentKeywordsHistoryEventViewModel : IHistoryEventViewModel
    {
    }
}
