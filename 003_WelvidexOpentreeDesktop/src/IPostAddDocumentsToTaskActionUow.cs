namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post add documents to task action.
    /// </summary>
    public interface IPostAddDocumentsToTaskActionUow : IUnitOfWork
    {
    }
}
