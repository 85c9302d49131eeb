using Microsoft.AspNetCore.Mvc;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Deletes a workflow.
    /// </summary>
    public interface IDeleteWorkflowUow : IUnitOfWork<ActionResult>
    {
    }
}
