using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get post checkin action.
    /// </summary>
    public interface IGetPostCheckinActionUow : IUnitOfWork<PostCheckinActionGetResponse>
    {
    }
}
