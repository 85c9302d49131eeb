namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: update document keywords action delete patch.
    /// </summary>
    public interface IUpdateDocumentKeywordsActionDeletePatchUow : IUnitOfWork
    {
    }
}
