namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post add comment to document action.
    /// </summary>
    public interface IPostAddCommentToDocumentActionUow : IUnitOfWork
    {
    }
}
