namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post review comments action.
    /// </summary>
    public interface IPostReviewCommentsActionUow : IUnitOfWork
    {
    }
}
