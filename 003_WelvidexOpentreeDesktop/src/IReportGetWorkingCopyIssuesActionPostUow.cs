namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: report get working copy issues action post.
    /// </summary>
    public interface IReportGetWorkingCopyIssuesActionPostUow : IUnitOfWork
    {
    }
}
