namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: update document keywords action post.
    /// </summary>
    public interface IUpdateDocumentKeywordsActionPostUow : IUnitOfWork
    {
    }
}
