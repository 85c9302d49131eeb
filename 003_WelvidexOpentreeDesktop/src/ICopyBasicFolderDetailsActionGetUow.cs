using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: copy basic folder details action get.
    /// </summary>
    public interface ICopyBasicFolderDetailsActionGetUow : IUnitOfWork<CopyBasicFolderDetailsActionGetResponse>
    {
    }
}
