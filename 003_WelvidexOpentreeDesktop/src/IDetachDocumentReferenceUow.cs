namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: detach document reference.
    /// </summary>
    public interface IDetachDocumentReferenceUow : IUnitOfWork
    {
    }
}
