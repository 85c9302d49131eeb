namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post upload document action.
    /// </summary>
    public interface IPostUploadDocumentActionUow : IUnitOfWork
    {
    }
}
