namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post select copy intent.
    /// </summary>
    public interface IPostSelectCopyIntentUow : IUnitOfWork
    {
    }
}
