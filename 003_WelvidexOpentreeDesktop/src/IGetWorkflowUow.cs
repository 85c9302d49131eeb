using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Gets one workflow with its stages and tasks.
    /// </summary>
    public interface IGetWorkflowUow : IUnitOfWork<GetWorkflowResponse>
    {
    }
}
