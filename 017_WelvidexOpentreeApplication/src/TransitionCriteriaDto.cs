namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria dto that matches the TRANSITION_ID
    /// </summary>
    public class TransitionCriteriaDto : CriteriaDto
    {
    }
}
