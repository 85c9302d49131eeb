using Microsoft.AspNetCore.Mvc;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Updates a user account.
    /// </summary>
    public interface IUpdateUserUow : IUnitOfWork<ActionResult>
    {
    }
}
