namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions related to a workflow rule.
    /// </summary>
    public class DocumentWorkflowRestrictionFault
    {
    }
}
