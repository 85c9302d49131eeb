namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Entry of the upload to cde event in a document's history.
    /// </summary>
    public interface IUploadToCDEHistoryEventViewModel : IHistoryEventViewModel
    {
    }
}
