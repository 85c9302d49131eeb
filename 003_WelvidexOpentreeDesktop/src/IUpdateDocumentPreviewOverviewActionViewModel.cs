namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the update document preview action.
    /// </summary>
    public interface IUpdateDocumentPreviewOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
