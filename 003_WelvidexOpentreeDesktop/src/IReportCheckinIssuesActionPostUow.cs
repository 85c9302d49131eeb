namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: report checkin issues action post.
    /// </summary>
    public interface IReportCheckinIssuesActionPostUow : IUnitOfWork
    {
    }
}
