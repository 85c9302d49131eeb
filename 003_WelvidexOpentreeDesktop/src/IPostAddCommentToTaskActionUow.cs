namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post add comment to task action.
    /// </summary>
    public interface IPostAddCommentToTaskActionUow : IUnitOfWork
    {
    }
}
