namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Adds a user to a team role.
    /// </summary>
    public interface IAddRoleMemberUow : IUnitOfWork
    {
    }
}
