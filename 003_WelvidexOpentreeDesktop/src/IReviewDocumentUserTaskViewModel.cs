namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The review document user task.
    /// </summary>
    public interface IReviewDocumentUserTaskViewModel : IUserTaskViewModel
    {
    }
}
