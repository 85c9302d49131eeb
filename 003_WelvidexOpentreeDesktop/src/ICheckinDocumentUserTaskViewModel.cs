namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The checkin document user task.
    /// </summary>
    public interface ICheckinDocumentUserTaskViewModel : IUserTaskViewModel
    {
    }
}
