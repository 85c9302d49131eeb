namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Entry of the create document event in a document's history.
    /// </summary>
    public interface ICreateDocumentHistoryEventViewModel : IHistoryEventViewModel
    {
    }
}
