namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: update folder keywords action add patch.
    /// </summary>
    public interface IUpdateFolderKeywordsActionAddPatchUow : IUnitOfWork<long>
    {
    }
}
