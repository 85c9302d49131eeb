namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Asks whether a username is already taken.
    /// </summary>
    public interface IUserNameExistsUow : IUnitOfWork<bool>
    {
    }
}
