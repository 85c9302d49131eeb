namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Unit of work: update document keywords action add patch.
    /// </summary>
    public interface IUpdateDocumentKeywordsActionAddPatchUow : IUnitOfWork<long>
    {
    }
}
