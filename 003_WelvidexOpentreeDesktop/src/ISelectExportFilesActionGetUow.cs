using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: select export files action get.
    /// </summary>
    public interface ISelectExportFilesActionGetUow : IUnitOfWork<SelectExportFilesActionGetResponse>
    {
    }
}
