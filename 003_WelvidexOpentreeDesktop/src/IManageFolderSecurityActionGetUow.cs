using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: manage folder security action get.
    /// </summary>
    public interface IManageFolderSecurityActionGetUow : IUnitOfWork<ManageFolderSecurityActionGetResponse>
    {
    }
}
