using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Gets one workflow stage.
    /// </summary>
    public interface IGetStageUow : IUnitOfWork<GetStageResponse>
    {
    }
}
