using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: edit folder details action get.
    /// </summary>
    public interface IEditFolderDetailsActionGetUow : IUnitOfWork<EditFolderActionGetResponse>
    {
    }
}
