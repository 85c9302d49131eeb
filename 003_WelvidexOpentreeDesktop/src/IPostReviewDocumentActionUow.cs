namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post review document action.
    /// </summary>
    public interface IPostReviewDocumentActionUow : IUnitOfWork
    {
    }
}
