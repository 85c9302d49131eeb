namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: patch test interactive action.
    /// </summary>
    public interface IPatchTestInteractiveActionUow : IUnitOfWork
    {
    }
}
