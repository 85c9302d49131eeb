namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Takes a right, named by its URI, from a team role.
    /// </summary>
    public interface IRemoveRoleRightUow : IUnitOfWork
    {
    }
}
