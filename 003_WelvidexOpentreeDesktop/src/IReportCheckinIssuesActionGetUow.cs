using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: report checkin issues action get.
    /// </summary>
    public interface IReportCheckinIssuesActionGetUow : IUnitOfWork<ReportCheckinIssuesActionGetResponse>
    {
    }
}
