namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the report document validation errors action.
    /// </summary>
    public interface IReportDocumentValidationErrorsActionViewModel : IActionViewModel
    {
    }
}
