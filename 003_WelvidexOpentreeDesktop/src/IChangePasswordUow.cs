namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Changes the signed-in user's password.
    /// </summary>
    public interface IChangePasswordUow : IUnitOfWork
    {
    }
}
