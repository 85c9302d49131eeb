namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Entry of the view attached document event in a document's history.
    /// </summary>
    public interface IViewAttachedDocumentHistoryEventViewModel : IHistoryEventViewModel
    {
    }
}
