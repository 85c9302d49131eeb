using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: report get working copy issues action get.
    /// </summary>
    public interface IReportGetWorkingCopyIssuesActionGetUow : IUnitOfWork<ReportGetWorkingCopyIssuesActionGetResponse>
    {
    }
}
