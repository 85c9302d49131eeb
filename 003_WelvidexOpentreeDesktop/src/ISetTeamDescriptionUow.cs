namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Sets the description of a team.
    /// </summary>
    public interface ISetTeamDescriptionUow : IUnitOfWork
    {
    }
}
