using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get add comment to task action.
    /// </summary>
    public interface IGetAddCommentToTaskActionUow : IUnitOfWork<AddCommentToTaskActionGetResponse>
    {
    }
}
