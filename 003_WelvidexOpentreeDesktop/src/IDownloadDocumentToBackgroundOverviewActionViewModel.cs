namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the download document to background action.
    /// </summary>
    public interface IDownloadDocumentToBackgroundOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
