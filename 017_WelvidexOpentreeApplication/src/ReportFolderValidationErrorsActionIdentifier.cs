namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents action identifier for the <see cref="ReportFolderValidationErrorsAction"/>.
    /// </summary>
    public class ReportFolderValidationErrorsActionIdentifier : IActionIdentifier
    {

    }
}
