namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the select numbering action.
    /// </summary>
    public interface ISelectNumberingActionViewModel : IActionViewModel
    {
    }
}
