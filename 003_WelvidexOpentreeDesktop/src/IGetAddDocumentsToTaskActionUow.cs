using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get add documents to task action.
    /// </summary>
    public interface IGetAddDocumentsToTaskActionUow : IUnitOfWork<AddDocumentToTaskActionGetResponse>
    {
    }
}
