using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: basic folder details action get.
    /// </summary>
    public interface IBasicFolderDetailsActionGetUow : IUnitOfWork<BasicFolderDetailsActionGetResponse>
    {
    }
}
