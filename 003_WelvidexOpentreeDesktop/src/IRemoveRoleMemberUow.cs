namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Removes a user from a team role.
    /// </summary>
    public interface IRemoveRoleMemberUow : IUnitOfWork
    {
    }
}
