namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the report document validation errors action.
    /// </summary>
    public interface IReportDocumentValidationErrorsOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
