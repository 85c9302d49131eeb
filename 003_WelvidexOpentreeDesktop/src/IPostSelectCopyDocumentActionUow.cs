namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post select copy document action.
    /// </summary>
    public interface IPostSelectCopyDocumentActionUow : IUnitOfWork
    {
    }
}
