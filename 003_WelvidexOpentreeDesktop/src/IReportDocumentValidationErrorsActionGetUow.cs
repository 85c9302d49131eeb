using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: report document validation errors action get.
    /// </summary>
    public interface IReportDocumentValidationErrorsActionGetUow : IUnitOfWork<ReportValidationErrorsActionGetResponse>
    {
    }
}
