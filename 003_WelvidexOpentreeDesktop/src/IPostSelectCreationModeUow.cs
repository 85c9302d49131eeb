namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post select creation mode.
    /// </summary>
    public interface IPostSelectCreationModeUow : IUnitOfWork
    {
    }
}
