using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get review comments action.
    /// </summary>
    public interface IGetReviewCommentsActionUow : IUnitOfWork<ReviewCommentsActionGetResponse>
    {
    }
}
