namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Deletes a role from a team.
    /// </summary>
    public interface IDeleteRoleUow : IUnitOfWork
    {
    }
}
