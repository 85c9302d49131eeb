namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: update document keywords action update patch.
    /// </summary>
    public interface IUpdateDocumentKeywordsActionUpdatePatchUow : IUnitOfWork
    {
    }
}
