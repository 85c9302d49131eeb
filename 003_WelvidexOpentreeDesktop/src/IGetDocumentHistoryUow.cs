using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get document history.
    /// </summary>
    public interface IGetDocumentHistoryUow : IUnitOfWork<GetDocumentHistoryResponse>
    {
    }
}
