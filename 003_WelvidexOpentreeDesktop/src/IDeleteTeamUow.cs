namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Deletes a team.
    /// </summary>
    public interface IDeleteTeamUow : IUnitOfWork
    {
    }
}
