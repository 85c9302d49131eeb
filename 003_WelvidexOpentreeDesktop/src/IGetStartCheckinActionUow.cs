using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get start checkin action.
    /// </summary>
    public interface IGetStartCheckinActionUow : IUnitOfWork<StartCheckinActionGetResponse>
    {
    }
}
