namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Renames a team.
    /// </summary>
    public interface IRenameTeamUow : IUnitOfWork
    {
    }
}
