using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: report checkout issues action get.
    /// </summary>
    public interface IReportCheckoutIssuesActionGetUow : IUnitOfWork<ReportCheckoutIssuesActionGetResponse>
    {
    }
}
