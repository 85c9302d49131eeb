namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post download document to client action.
    /// </summary>
    public interface IPostDownloadDocumentToClientActionUow : IUnitOfWork
    {
    }
}
