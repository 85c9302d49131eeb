namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria dto that matches the INTENT_ID
    /// </summary>
    public class IntentCriteriaDto : CriteriaDto
    {
    }
}
