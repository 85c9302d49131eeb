namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post select copy folder action.
    /// </summary>
    public interface IPostSelectCopyFolderActionUow : IUnitOfWork
    {
    }
}
