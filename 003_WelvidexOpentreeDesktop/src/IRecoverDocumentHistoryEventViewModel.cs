namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Entry of the recover document event in a document's history.
    /// </summary>
    public interface IRecoverDocumentHistoryEventViewModel : IHistoryEventViewModel
    {
    }
}
