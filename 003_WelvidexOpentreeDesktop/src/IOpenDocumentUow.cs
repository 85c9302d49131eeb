namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: open document.
    /// </summary>
    public interface IOpenDocumentUow : IUnitOfWork
    {
    }
}
