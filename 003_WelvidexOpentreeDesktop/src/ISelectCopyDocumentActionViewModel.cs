namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the select copy document action.
    /// </summary>
    public interface ISelectCopyDocumentActionViewModel : IActionViewModel
    {
    }
}
