namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Entry of the revise event in a document's history.
    /// </summary>
    public interface IReviseHistoryEventViewModel : IHistoryEventViewModel
    {
    }
}
