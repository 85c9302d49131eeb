using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get download document to client action.
    /// </summary>
    public interface IGetDownloadDocumentToClientActionUow : IUnitOfWork<DownloadDocumentToClientActionGetResponse>
    {
    }
}
