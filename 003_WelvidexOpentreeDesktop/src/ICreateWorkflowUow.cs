using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Creates a workflow in a context.
    /// </summary>
    public interface ICreateWorkflowUow : IUnitOfWork<CreateWorkflowResponse>
    {
    }
}
