namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post select files for import.
    /// </summary>
    public interface IPostSelectFilesForImportUow : IUnitOfWork
    {
    }
}
