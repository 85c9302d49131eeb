namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: select export files action post.
    /// </summary>
    public interface ISelectExportFilesActionPostUow : IUnitOfWork
    {
    }
}
