namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="GenerateCurrentViewReportAction"/>.
    /// </summary>
    public class GenerateCurrentViewReportActionIdentifier : IActionIdentifier
    {

    }
}
