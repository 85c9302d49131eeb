namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: delete folder.
    /// </summary>
    public interface IDeleteFolderUow : IUnitOfWork
    {
    }
}
