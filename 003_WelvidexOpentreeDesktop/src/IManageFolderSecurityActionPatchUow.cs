namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: manage folder security action patch.
    /// </summary>
    public interface IManageFolderSecurityActionPatchUow : IUnitOfWork
    {
    }
}
