namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: update folder keywords action delete patch.
    /// </summary>
    public interface IUpdateFolderKeywordsActionDeletePatchUow : IUnitOfWork
    {
    }
}
