using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Creates a role in a team.
    /// </summary>
    public interface ICreateRoleUow : IUnitOfWork<CreateRoleResponse>
    {
    }
}
