namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post discard changes action.
    /// </summary>
    public interface IPostDiscardChangesActionUow : IUnitOfWork
    {
    }
}
