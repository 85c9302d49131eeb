namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the add documents to task action.
    /// </summary>
    public interface IAddDocumentsToTaskActionViewModel : IActionViewModel
    {
    }
}
