namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Entry of the export document event in a document's history.
    /// </summary>
    public interface IExportDocumentHistoryEventViewModel : IHistoryEventViewModel
    {
    }
}
