namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the select document download location action.
    /// </summary>
    public interface ISelectDocumentDownloadLocationActionViewModel : IActionViewModel
    {
    }
}
