namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: select document download location action post.
    /// </summary>
    public interface ISelectDocumentDownloadLocationActionPostUow : IUnitOfWork
    {
    }
}
