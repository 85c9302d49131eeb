using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Creates a workflow stage in a context.
    /// </summary>
    public interface ICreateStageUow : IUnitOfWork<CreateStageResponse>
    {
    }
}
