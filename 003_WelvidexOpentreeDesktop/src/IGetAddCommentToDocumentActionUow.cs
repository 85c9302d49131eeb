using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get add comment to document action.
    /// </summary>
    public interface IGetAddCommentToDocumentActionUow : IUnitOfWork<AddCommentToDocumentActionGetResponse>
    {
    }
}
