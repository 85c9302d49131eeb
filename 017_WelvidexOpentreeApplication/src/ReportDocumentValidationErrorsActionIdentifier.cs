namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="ReportDocumentValidationErrorsAction"/>.
    /// </summary>
    public class ReportDocumentValidationErrorsActionIdentifier : IActionIdentifier
    {

    }
}
