namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the upload document from background action.
    /// </summary>
    public interface IUploadDocumentFromBackgroundOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
