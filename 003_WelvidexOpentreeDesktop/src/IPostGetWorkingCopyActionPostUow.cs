namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post get working copy action post.
    /// </summary>
    public interface IPostGetWorkingCopyActionPostUow : IUnitOfWork
    {
    }
}
