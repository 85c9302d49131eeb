namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the wait for document review response action.
    /// </summary>
    public interface IWaitForDocumentReviewResponseOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
