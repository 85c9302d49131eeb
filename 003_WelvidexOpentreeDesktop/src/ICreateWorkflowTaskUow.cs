using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Adds a task to a workflow.
    /// </summary>
    public interface ICreateWorkflowTaskUow : IUnitOfWork<CreateWorkflowTaskResponse>
    {
    }
}
