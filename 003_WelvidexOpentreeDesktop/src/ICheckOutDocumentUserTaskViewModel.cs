namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The check out document user task.
    /// </summary>
    public interface ICheckOutDocumentUserTaskViewModel : IUserTaskViewModel
    {
    }
}
