namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post select copy numbering action.
    /// </summary>
    public interface IPostSelectCopyNumberingActionUow : IUnitOfWork
    {
    }
}
