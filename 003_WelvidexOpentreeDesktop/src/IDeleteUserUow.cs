namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Deletes a user account.
    /// </summary>
    public interface IDeleteUserUow : IUnitOfWork
    {
    }
}
