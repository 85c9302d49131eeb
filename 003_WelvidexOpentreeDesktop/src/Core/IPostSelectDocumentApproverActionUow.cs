namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Unit of work: post select document approver action.
    /// </summary>
    public interface IPostSelectDocumentApproverActionUow : IUnitOfWork
    {
    }
}
