namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post test interactive action.
    /// </summary>
    public interface IPostTestInteractiveActionUow : IUnitOfWork
    {
    }
}
