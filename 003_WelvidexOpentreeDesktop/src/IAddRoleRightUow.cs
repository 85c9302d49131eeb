namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Grants a right, named by its URI, to a team role.
    /// </summary>
    public interface IAddRoleRightUow : IUnitOfWork
    {
    }
}
