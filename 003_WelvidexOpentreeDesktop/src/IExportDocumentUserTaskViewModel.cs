namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The export document user task.
    /// </summary>
    public interface IExportDocumentUserTaskViewModel : IUserTaskViewModel
    {
    }
}
