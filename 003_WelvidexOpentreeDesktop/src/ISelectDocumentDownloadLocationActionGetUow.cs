using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: select document download location action get.
    /// </summary>
    public interface ISelectDocumentDownloadLocationActionGetUow : IUnitOfWork<SelectDocumentDownloadLocationActionGetResponse>
    {
    }
}
