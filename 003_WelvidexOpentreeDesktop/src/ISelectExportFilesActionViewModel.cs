namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the select export files action.
    /// </summary>
    public interface ISelectExportFilesActionViewModel : IActionViewModel
    {
    }
}
