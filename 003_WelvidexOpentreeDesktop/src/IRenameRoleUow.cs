namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Renames a team role.
    /// </summary>
    public interface IRenameRoleUow : IUnitOfWork
    {
    }
}
