using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get select files for import.
    /// </summary>
    public interface IGetSelectFilesForImportUow : IUnitOfWork<SelectFilesForImportActionGetResponse>
    {
    }
}
