using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get open document action.
    /// </summary>
    public interface IGetOpenDocumentActionUow : IUnitOfWork<(ApplicationDto Application, string LocalPath)>
    {
    }
}
