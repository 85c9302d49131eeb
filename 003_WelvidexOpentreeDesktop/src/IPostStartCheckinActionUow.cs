namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post start checkin action.
    /// </summary>
    public interface IPostStartCheckinActionUow : IUnitOfWork
    {
    }
}
