namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Entry of the open document event in a document's history.
    /// </summary>
    public interface IOpenDocumentHistoryEventViewModel : IHistoryEventViewModel
    {
    }
}
