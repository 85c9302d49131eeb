using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get test interactive action.
    /// </summary>
    public interface IGetTestInteractiveActionUow : IUnitOfWork<TestInteractiveActionGetResponse>
    {
    }
}
