namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: update folder keywords action post.
    /// </summary>
    public interface IUpdateFolderKeywordsActionPostUow : IUnitOfWork
    {
    }
}
