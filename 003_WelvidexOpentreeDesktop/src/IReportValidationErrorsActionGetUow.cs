using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: report validation errors action get.
    /// </summary>
    public interface IReportValidationErrorsActionGetUow : IUnitOfWork<ReportValidationErrorsActionGetResponse>
    {
    }
}
