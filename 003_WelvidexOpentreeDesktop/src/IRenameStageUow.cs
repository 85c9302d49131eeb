using Microsoft.AspNetCore.Mvc;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Renames a workflow stage.
    /// </summary>
    public interface IRenameStageUow : IUnitOfWork<ActionResult>
    {
    }
}
