namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post checkin action.
    /// </summary>
    public interface IPostCheckinActionUow : IUnitOfWork
    {
    }
}
