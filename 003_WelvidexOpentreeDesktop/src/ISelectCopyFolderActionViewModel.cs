namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the select copy folder action.
    /// </summary>
    public interface ISelectCopyFolderActionViewModel : IActionViewModel
    {
    }
}
