using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Creates a team.
    /// </summary>
    public interface ICreateTeamUow : IUnitOfWork<CreateTeamResponse>
    {
    }
}
