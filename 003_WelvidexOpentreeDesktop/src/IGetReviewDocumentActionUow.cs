using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get review document action.
    /// </summary>
    public interface IGetReviewDocumentActionUow : IUnitOfWork<ReviewDocumentActionGetResponse>
    {
    }
}
