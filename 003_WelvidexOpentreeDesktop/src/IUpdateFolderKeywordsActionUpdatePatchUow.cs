namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: update folder keywords action update patch.
    /// </summary>
    public interface IUpdateFolderKeywordsActionUpdatePatchUow : IUnitOfWork
    {
    }
}
