namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Forces the check-in of documents checked out by another user.
    /// </summary>
    public interface IForceCheckInUow : IUnitOfWork
    {
    }
}
