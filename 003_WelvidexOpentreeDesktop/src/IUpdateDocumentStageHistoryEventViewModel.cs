namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Entry of the update document stage event in a document's history.
    /// </summary>
    public interface IUpdateDocumentStageHistoryEventViewModel : IHistoryEventViewModel
    {
    }
}
