namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the select copy numbering action.
    /// </summary>
    public interface ISelectCopyNumberingActionViewModel : IActionViewModel
    {
    }
}
