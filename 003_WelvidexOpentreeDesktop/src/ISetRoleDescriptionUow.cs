namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Sets the description of a team role.
    /// </summary>
    public interface ISetRoleDescriptionUow : IUnitOfWork
    {
    }
}
