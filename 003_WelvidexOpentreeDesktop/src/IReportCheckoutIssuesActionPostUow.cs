namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: report checkout issues action post.
    /// </summary>
    public interface IReportCheckoutIssuesActionPostUow : IUnitOfWork
    {
    }
}
