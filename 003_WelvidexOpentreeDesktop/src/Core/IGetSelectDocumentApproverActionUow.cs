using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Unit of work: get select document approver action.
    /// </summary>
    public interface IGetSelectDocumentApproverActionUow : IUnitOfWork<SelectDocumentApproverActionGetResponse>
    {
    }
}
