namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post open document action.
    /// </summary>
    public interface IPostOpenDocumentActionUow : IUnitOfWork
    {
    }
}
