namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post select numbering action.
    /// </summary>
    public interface IPostSelectNumberingActionUow : IUnitOfWork
    {
    }
}
