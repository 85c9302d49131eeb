namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the report validation errors action.
    /// </summary>
    public interface IReportValidationErrorsOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
