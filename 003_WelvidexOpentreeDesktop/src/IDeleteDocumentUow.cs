namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: delete document.
    /// </summary>
    public interface IDeleteDocumentUow : IUnitOfWork
    {
    }
}
