namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: edit folder details action post.
    /// </summary>
    public interface IEditFolderDetailsActionPostUow : IUnitOfWork
    {
    }
}
