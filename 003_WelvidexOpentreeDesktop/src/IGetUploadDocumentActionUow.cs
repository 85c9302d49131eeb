using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get upload document action.
    /// </summary>
    public interface IGetUploadDocumentActionUow : IUnitOfWork<UploadDocumentActionGetResponse>
    {
    }
}
