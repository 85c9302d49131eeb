namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: manage folder security action post.
    /// </summary>
    public interface IManageFolderSecurityActionPostUow : IUnitOfWork
    {
    }
}
