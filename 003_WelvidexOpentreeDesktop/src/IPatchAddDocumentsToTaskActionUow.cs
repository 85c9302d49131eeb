namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: patch add documents to task action.
    /// </summary>
    public interface IPatchAddDocumentsToTaskActionUow : IUnitOfWork
    {
    }
}
