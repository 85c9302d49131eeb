namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: basic folder details action post.
    /// </summary>
    public interface IBasicFolderDetailsActionPostUow : IUnitOfWork
    {
    }
}
