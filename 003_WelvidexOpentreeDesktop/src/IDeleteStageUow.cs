using Microsoft.AspNetCore.Mvc;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Deletes a workflow stage.
    /// </summary>
    public interface IDeleteStageUow : IUnitOfWork<ActionResult>
    {
    }
}
