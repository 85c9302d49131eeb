namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the report validation errors action.
    /// </summary>
    public interface IReportValidationErrorsActionViewModel : IActionViewModel
    {
    }
}
