namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the wait for document review response action.
    /// </summary>
    public interface IWaitForDocumentReviewResponseActionViewModel : IActionViewModel
    {
    }
}
